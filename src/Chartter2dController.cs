using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Per-player turn state: it moves and flips only while isturn, and it holds the skip flag, the
/// last shot values and the chosen shot type.
/// </summary>
public class Chartter2dController : MonoBehaviour
{
    [SerializeField]
    public float MovementSpeed;
    public bool faceingRight;
    public PowerBar bar;
    public float delay;
    public GameObject turnArrow;//"turn arrow" displayed over player when it is their turn
    public bool isturn;
    public float lastshotpower;
    public float lastshotangle;
    public float ShotAngle;
    public firePoint firepoint;
    public bool skipturn;//displays if the player is deciding to skip their turn, is reseter to false on each turn
    public GameObject shot1;//prefab for shot choice 1
    public GameObject shot2;//prefab for shot choice 2
    public GameObject ShotSuper;//prefab for super shoot
    /// <summary>
    /// PowerBar.GetChosenShot maps 1, 2 and 3 to shot1, shot2 and ShotSuper. Any other value keeps
    /// the previously used projectile.
    /// </summary>
    public int ShotChoice;//variable updated with chose shot
    public float lastDammageTaken;//amount of dammage take on the last turn round a player was actually able to fire 
    void Start()
    {
        faceingRight = true;
        lastshotpower = 0;
        lastshotangle = 0;
        // This is refreshed every frame in Update, so this first value is whatever fireAngle holds
        // before firePoint has updated.
        ShotAngle = firepoint.getFireAngle();
        skipturn = false;
        bar = GetComponent<PowerBar>();
        ShotChoice = 1;//defaults to normal shot
    }

    // Update is called once per frame
    void Update()
    {
        ShotAngle = firepoint.getFireAngle();
        // Input is read only while isturn, so players whose turn it isn't stand still on the same
        // keys.
        if (isturn) { Move(); }//moves the player if that player is deciding to shoot

        //rototes the player depending on which direction they want to aim
        if (isturn)
        {
            // Rotating 180 degrees about Y mirrors the model. The faceingRight guard flips once
            // per change of direction, not every frame the key is held.
            if (Input.GetAxis("Horizontal") > 0 && !faceingRight)
            {
                transform.Rotate(0f, 180f, 0f);
                faceingRight = true;
            }
            if (Input.GetAxis("Horizontal") < 0 && faceingRight)
            {
                transform.Rotate(0f, 180f, 0f);
                faceingRight = false;
            }
        }
        //skip turn function
        if (isturn&&Input.GetKeyDown(KeyCode.F8))//if the player is deciding to skip their turn make the variable true
        {
            SkipTurn();
        }

    }//end Update()
    public bool isfaceingright()//returns true if the player is facing to the right
    {
        return faceingRight;
    }//endisFaceingRight()
    public void Move()//function for moving the player charter left and right 
    {
        float move = Input.GetAxis("Horizontal");//horizontal input
        // The Horizontal axis runs from -1 to 1, so full input moves MovementSpeed units per
        // second. At speed 3 and 60 fps that is 0.05 per frame.
        transform.position += new Vector3(move, 0f, 0f) * Time.deltaTime * MovementSpeed;
    }//end Move()

    public bool getIsTurn()//returns InTurn boolean
    {
        return isturn;
    }//end getIsturn()
    public void IsNotTurn()//sets the player to not their turn
    {
        isturn = false;
        turnArrow.SetActive(false);
    }//end IsNotTurn()

    public void IsTurn()//sets the player to their turn
    {
        isturn = true;
        turnArrow.SetActive(true);
    }//end IsTurn()

    public void setDelay(float Delay)//functio for tiie delaying on the player taking their turn
    {
        delay = Delay;
    }//end setDelay()

    public float getDelay()//returns the intended time to wait to take their turn
    {
        return delay;
    }//End getDeley()

    /// <summary>
    /// Reads PowerBar's stored values, so PowerBar must set lastpower and lastangle first.
    /// </summary>
    public void updateLastPowerAndAngle()//updates the lastshotangle and lastShotaPower vlaues
    {
        lastshotpower = bar.Returnlastpower();
        lastshotangle = bar.Returnlastangle();
    }//end updateLastPowerAndAngle()

    public float GetLastShotPower()//returns the power of the last shot
    {
        return lastshotpower;
    }//end GetLastShotPower()

    public float GetLastShotAngle()//returns the angle of the last shot
    {
        return lastshotangle;
    }//end GetLastShotAngle()
    
    public float GetShotAngle()//returns the current aimangle of the player
    {
        return ShotAngle;
    }//end GetShotAngle()

    /// <summary>
    /// Same as IsNotTurn plus the flag. The flag stays set until resetSkipTurn clears it.
    /// </summary>
    public void SkipTurn()//set the player to skip their turn 
    {
        isturn = false;
        turnArrow.SetActive(false);
        skipturn = true;
    }//end SkipTurn()

    public void resetSkipTurn()//resets the skip turn variable
    {
        skipturn = false;
    }//end resetSkipTurn()

    public bool getSkipTurn()//returns skip turn variable
    {
        return skipturn;
    }//end getSkipTurn()

    public float returnLastdammagetaken()//returns the last damage taken variable
    {
        return lastDammageTaken;
    }//end returnLastdammagetaken()

    public void setLastDammageTaken(float dammage)//sets the last dammage taken variable with the dammage passesd in 
    {
        lastDammageTaken = dammage;
    }//end setLastDammageTaken()
    
    public int returnShotChoice()//returns the current shotchoice variable
    {
        return ShotChoice;
    }//end returnShotChoice()
}
