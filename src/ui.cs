/*
 * Forwards aim angles and shot power to two text fields and two sliders, the live power bar and
 * the last-shot bar.
 */
using UnityEngine;
using UnityEngine.UI;
public class ui : MonoBehaviour
{
    public Text angleDisplay;

    public Text lastAngleDisplay;

    public Slider slider;
    public Slider Lastshotslider;

    // Start is called before the first frame update

    public void DisplayLastshotangle(float angle)
    {
        lastAngleDisplay.text = angle.ToString();
    }

    public void setLastShotPower(float power)
    {
        Lastshotslider.value = power;
    }

    /// <summary>
    /// Both sliders share one maximum, and Unity clamps a Slider's value to its range, so this
    /// should run before setBar or setLastShotPower.
    /// </summary>
    public void setMaxPower(float max)
    {
        slider.maxValue = max;
        Lastshotslider.maxValue = max;
    }
    
    public void setBar(float power)
    {
        slider.value = power;
    }

    public void DisplayAngle(float angle)
    {
        angleDisplay.text = angle.ToString();
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
