using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Charges a shot while space is held on the owner's turn. It fires on release, or as soon as power
/// reaches fullWidth.
/// </summary>
public class PowerBar : MonoBehaviour
{
    // Start is called before the first frame update
    public float fullWidth = 1000;
    public float thePower = 0;
    public float barSpeed = 100;
    private bool increasing;
    private bool shooting;
    public float lowPowerBuffer;
    private float lastpower;
    private float lastangle;
    public float shotforce=500;
    public int Shotchoice;//variable for the chosen shot
    public GameObject Chosenshot;//when the space ebar is hit pull the data defined prefab for the current shot
    public Rigidbody2D Projectile;//bullet prefab rigidbody
    public int NumberOfShots;//number of shot variables for the current shot type
    public ui shotpower;//ui script for the power bar
    private float angle;
    public TurnTimer turntimer;//turn timer script
    public Chartter2dController charter;//chartter controlls class
    public firePoint FirePoint;//firepoint class
    private GameObject powerbar;//powerbar gameobject
    private GameObject TTimer;//game object for the turn timer
    [SerializeField]
    public Transform firepoint;
    [SerializeField]
    public Transform aimpoint;
    public bool JustShot;//bool for if the player has just shot
    void Start()
    {
        powerbar = GameObject.FindGameObjectWithTag("PowerBar");//gets powerbar tag var
        shotpower = powerbar.GetComponent<ui>();//gets ui scrip
        TTimer = GameObject.FindGameObjectWithTag("TurnTimer");//gets turn timer tag var
        turntimer = TTimer.GetComponent<TurnTimer>();//gets turn timer script
        angle = FirePoint.getFireAngle();//initialize aimngle to the players firepoint angle
        // Both sliders take fullWidth as their max, so power values map directly onto the bar.
        shotpower.setMaxPower(fullWidth);
        JustShot = false;//the player has yet to do a shot turn
        charter = GetComponent<Chartter2dController>();//sets charter class to be the controller attached to this game object
        Shotchoice = charter.returnShotChoice();//assigns the curent shot choice to this variable
    }//End Start()

    // Update is called once per frame
    void Update()
    {
        angle = FirePoint.getFireAngle();//gets the angle of the fire point
        // JustShot blocks a second charge in the same turn until TurnTimer.nextturnPrep clears it.
        if (!shooting && Input.GetKeyDown("space") && charter.isturn && !JustShot)
        {
            increasing = true;
        }
        // && binds tighter than ||, so reaching fullWidth fires even while space is still held.
        if (!shooting && Input.GetKeyUp("space") && increasing || thePower >= fullWidth)
        {
            // Must run before AddForceAtAngle so Projectile matches the current ShotChoice.
            GetChosenShot();//sets the the chosen shot variables
            increasing = false;
            // These must be set before updateLastPowerAndAngle copies them into the controller.
            lastangle = angle;
            lastpower = thePower;
            charter.updateLastPowerAndAngle();
            shotpower.DisplayLastshotangle(charter.GetLastShotAngle());
            shotpower.setLastShotPower(charter.GetLastShotPower());
            AddForceAtAngle(thePower, angle);
            charter.IsNotTurn();
            turntimer.delayaftershot();
        }//end if
        if (increasing)
        {
            // With barSpeed 100 and fullWidth 1000, reaching full power takes 10 seconds of
            // holding.
            thePower = thePower + (Time.deltaTime * barSpeed);
            thePower = Mathf.Clamp(thePower, 0, fullWidth);
            shotpower.setBar(thePower);
        }//End if
    }

    public void AddForceAtAngle(float power, float angle)
    {
        shooting = true;
        // The buffer keeps a quick tap of space from launching with zero force.
        power = power + lowPowerBuffer;
        angle *= Mathf.Deg2Rad; //convert angle in Deg to angle in Radian.

        var dirX = (Mathf.Cos(angle)) * power; //calculate the vector along X-axis.vector posetive as angle is clockwise
        var dirY = (Mathf.Sin(angle)) * power; //calculate the vector along Y-axis
        Vector3 dir = new Vector3(dirX, dirY, 0); //setup direction of the vector
                                                  //creates new bullet(a new rigidbody)
        Rigidbody2D temp = Instantiate(Projectile, firepoint.position, firepoint.rotation);
        // power appears in dir and again here, so force = power² × shotforce. Power 10 with
        // shotforce 500 gives 50000.
        temp.AddForce(dir * power * shotforce); //Add force at an angle to the projectile
        //if the current shot requires more than one shot then the other shots are made here by repeting the same process of the first shot
        if (NumberOfShots >= 2)
        {
            for (int i = 1; i < NumberOfShots; i++)
            {
                Rigidbody2D tempbullet = Instantiate(Projectile, firepoint.position, firepoint.rotation);
                tempbullet.AddForce(dir * power * shotforce);//Add force at an angle to the projectile
            }
        }


        // Emptying the bar and setting JustShot ends the charge. Update's JustShot check keeps
        // space from starting another.
        thePower = 0;
        shooting = false;
        shotpower.setBar(thePower);
        JustShot = true;
    }//end AddForceAtAngle()

    public float getAngle()//returns the aimangle for the player
    {
        return angle;
    }//end getAngle()
    
    //unused function
    public float getFullWidth()
    {
        return fullWidth;
    }//end getFullwidth()

    //unused function
    public float getPower()
    {
        return thePower;
    }//end getPower()

    //unused
    public void updateAngle(float newAngle)
    {
        angle = newAngle;
    }//end updateAngle()

    public float Returnlastpower()//returns the lastpower variable
    {
        return lastpower;
    }//end Returnlastpower()

    public float Returnlastangle()//returns the lastangle variable
    {
        return lastangle;
    }//End Returnlastangle()

    public void setjustshot(bool js)//sets the just shot variable
    {
        JustShot = js;
    }//end setjustshot()

    /// <summary>
    /// Choices other than 1, 2 or 3 leave Projectile unchanged.
    /// </summary>
    public void GetChosenShot()//sets the current shot data to the proper defined data by latest shot choice
    {
        //runs if the Shot choice vairable is one and therfore the singular bullet prefab
        Shotchoice = charter.returnShotChoice();
        if (Shotchoice == 1)
        {
            Chosenshot = charter.shot1;
            Projectile = Chosenshot.GetComponent<Rigidbody2D>();
        }//endif
        if (Shotchoice == 2)
        {
            Chosenshot = charter.shot2;
            Projectile = Chosenshot.GetComponent<Rigidbody2D>();
        }//endif
        if (Shotchoice == 3)
        {
            Chosenshot = charter.ShotSuper;
            Projectile = Chosenshot.GetComponent<Rigidbody2D>();
        }//endif
    }//end GetChosenShot


}
