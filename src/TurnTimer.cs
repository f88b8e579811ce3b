using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// Owns turn order: the tagged player list, playerTurnindex, the countdown, the post-shot delay and
/// the return to the menu when the match ends.
/// </summary>
public class TurnTimer : MonoBehaviour
{
    public Text TurnTime;

    public float timeRemaining = 20;

    public List<GameObject> playerlist = new List<GameObject>();

    public List<GameObject> projectileList = new List<GameObject>();

    public int numberOfPlayers;//total number of playrs on the list

    public GameObject ActualSelected;//displays the gameobject of who's turn it is

    public int playerTurnindex;//index for which player is taking their turn

    public float TimeForTurn;//Timefor turn defined float

    public Chartter2dController charter;//charter script

    public ui Ui;//ui script

    public float lsAngle;//last shot angle

    public float lsPower;//last shot power

    public GameObject Player;//player as a gameobject

    public GameObject MainCamera;//Main camera object

    public CameraController camControll;//camera contrtoller object

    public bool InAir;//displays if the camera is in the air

    public PowerBar playershot;//power bar object attached to the player

    float timedelayfordmg;//timer for the delay for after the shot

    public float timeDelayfordmgSet;//how long we put that delay timer for





    void Start()
    {
        playerTurnindex = 0;
        timedelayfordmg = timeDelayfordmgSet;
        // Applies from the first reset. The field's initial 20 covers the first turn.
        TimeForTurn = 20;//sets the first turns time to 20 sec
        numberOfPlayers = 0;//initailizes ho much players player
        PlayerList();//builds the player list
        Setplayercharter();//sets the charter script and player
        charter.IsTurn();//sets the current charter to be turn

        LocalPlayerLSUpdate();//updates the local player UI with the last shots angle and power variale

        InAir = camControll.GetInAir();//updates the InAir variable with if the camera is inAir or not variable

    }
    void Update()
    {

        // A destroyed player compares equal to null. The list is rebuilt from the scene so the
        // dead drop out; playerTurnindex then holds the survivor that came after the dead one, so
        // it steps back one and nextTurn hands the turn to that survivor.
        if (playerlist[playerTurnindex] == null){
            playerlist=new List<GameObject>();
            PlayerList();
            resetTimer();
            playerTurnindex--;
            nextTurn();
        }
           
        Setplayercharter();//Sets the current turn charter

        Skipdead();//checks if a player is dead it will go through that turn

        LocalPlayerAngleUpdate();//updated the local ui with the current angle

        CheckSkipturn();//if the players skips their turn then the next turn is launched

        InAir = camControll.GetInAir();//updates the infair var

        // Counts down while positive. At zero, the turn ends only once no projectile is in the
        // air.
        if (timeRemaining > 0)
        {
            Skipdead();//if that player has died it skips that player
            timeRemaining -= Time.deltaTime;//counts down the turn timer
            TurnTime.text = timeRemaining.ToString();//updates on player turns by resetting the timer and launching the next turn

        }
        //combos together the end of a defined total amount of time for a giver players turn and the delay after shot in order to make sure players don't immediatly switch turns on their turn which hurts gameplay.
        if ((timeRemaining > 0) && playershot.JustShot && !InAir)
        {
            delayaftershot();

        }
        
        if (timeRemaining <= 0 && !InAir)
        {
            nextturnPrep();
            nextTurn();
        }
        // One player left ends the match: the lobby lists reset and scene 0 loads.
        if (playerlist.Count == 1){
            delayaftershot();
            mainMenu.resetmenuLists();
            SceneManager.LoadScene(0);//launches main menu once the game is over and win screen is up
        }
    }//end Update()

    public void nextTurn()//resets the current turn charter and sets the player to the next player index
    {
        
        // Wraps after the last index. With 3 players, index 2 goes back to 0.
        if (playerTurnindex >= numberOfPlayers - 1)
        {
            playerTurnindex= 0;//if the player index is at the one of this length reset it to 0
            Setplayercharter();//set the current turn charter
            charter.IsTurn();//sets the currect player to turn
            LocalPlayerLSUpdate();//updates the players local ui with the last shot angle and power variables
        }
        else
        {
            playerTurnindex++;//goes to next player on list
            Setplayercharter();//sets yhe current player charter
            charter.IsTurn();//sets the player to turn
            LocalPlayerLSUpdate();//updayes the local ui with the last shot variables
        }
    }//end nextTurn()

    public void resetTimer()//resets the turn timer with the define time for that turn
    {
        timeRemaining = TimeForTurn;
    }//end reset timer()

    public void PlayerList()//generates the list of players 
    {
        // Turn order is the order FindGameObjectsWithTag returns.
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Player"))
        {
            playerlist.Add(go);
            numberOfPlayers = playerlist.Count;
        }
    }//end player list()
    public void SetTurnOrder()//unused//sets the turn order based on the amount of time for their delay variable
    {

    }//End SetTurnOrder()
    static float SortBydelay(Chartter2dController p1, Chartter2dController p2)//sussed out method for sorting by delay variables not used
    {
        return p1.delay.CompareTo(p2.delay);
    }//end SortByDelay()

    void setPLayerTurnindex(int newturnindex)//sets the playerturnindex with the passes in int
    {
        playerTurnindex = newturnindex;
    }//end setplayerturnindex

    public int GetTurnindex(){//return the palyer turn index
        return playerTurnindex;
    }//end getturnindex()

    public void LocalPlayerLSUpdate(){
       Setplayercharter();//sets the current player turn charter
       Ui.DisplayLastshotangle(charter.GetLastShotAngle());//updates ui with last shot angle
       Ui.setLastShotPower(charter.GetLastShotPower());
    }//end LocalPlayerLSUpdate

     public void LocalPlayerAngleUpdate(){
        Ui.DisplayAngle(charter.GetShotAngle()); 
     }

     /// <summary>
     /// Must follow any change to playerlist or playerTurnindex, because the other methods act on
     /// whatever charter and playershot point to.
     /// </summary>
     public void Setplayercharter(){
         Player=playerlist[playerTurnindex];
         charter = Player.GetComponent<Chartter2dController>();
         playershot=Player.GetComponent<PowerBar>();
     }

     /// <summary>
     /// Each call subtracts one frame's time, so it must be called every frame for the delay to be
     /// in seconds. PowerBar also calls it once on firing.
     /// </summary>
     public void delayaftershot(){
         if (timedelayfordmg>0){
             timedelayfordmg-=Time.deltaTime;
         }else{
             timedelayfordmg = timeDelayfordmgSet;
             Skipdead();
             nextturnPrep();
             nextTurn();
         }
     }//end delayaftershot()
     public void Skipdead(){
         if(playerlist[playerTurnindex] == null){
             nextturnPrep();
             nextTurn();
         }
     }//end Skipdead()

     /// <summary>
     /// Like the other paths that pass the turn, this one resets the timer first.
     /// </summary>
     public void CheckSkipturn(){
         Setplayercharter();
         if (charter.getSkipTurn()){
             charter.resetSkipTurn();
             Debug.Log("turn Skiped");
             resetTimer();
             nextTurn();
         }
     }//end CheckSkipTurn()

     /// <summary>
     /// Must run before nextTurn while charter still refers to the outgoing player, because
     /// nextTurn repoints charter.
     /// </summary>
     public void nextturnPrep(){
         playershot.JustShot=false;
         charter.IsNotTurn();//set the player to not turn
         resetTimer();//reset the timer
     }//end nextTurnprep()

     public void SetShotChoice(int choice){
         charter.ShotChoice=choice;
     }//end SetShotChoice()
}
