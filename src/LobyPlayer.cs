using UnityEngine;

public class LobyPlayer : MonoBehaviour
{
    public int MechChoice;
    /// <summary>
    /// Static, so with several LobyPlayers the last one to update decides its value.
    /// </summary>
    public static int MechSpawn;
    // Start is called before the first frame update
    void Start()
    {
        MechChoice= 0; 
    }

    // Update is called once per frame
    void Update()
    {
        MechSpawn=MechChoice;
    }
    /// <summary>
    /// Choices run from 0 to 4, matching Mech1 to Mech5 in SpawnPlayer.CreatePlayer.
    /// </summary>
    public void MechChoiceOne(){
        MechChoice=0;
    }
    public void MechChoiceTwo(){
        MechChoice=1;
    }
    public void MechChoiceThree(){
        MechChoice=2;
    }
    public void MechChoiceFour(){
        MechChoice=3;
    }
    public void MechChoiceFive(){
        MechChoice=4;
    }
    public int RMechSpawn(){
        return MechSpawn;
    }

}
