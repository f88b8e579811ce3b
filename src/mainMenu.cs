using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// Statics carry the lobby choices and the map into the game scene, since loading a scene destroys
/// the menu objects.
/// </summary>
public class mainMenu : MonoBehaviour
{
	public static int numberOfPlayers;//UPDATED BY Increase and Decrease functions
	public static List<int> LobyMechChoice = new List<int>();
	public static int mapChoice;
	void LateUpdate()
	{
	}//end LateUpdate()

	// Start is called before the first frame update
	void start()
	{

	}//end start()

	public void playGame()
	{
		// Loads the next scene in build order, so the game scene must directly follow the menu in
		// build settings.
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);

	}//end playGame()
	public void quitGame()
	{
		Application.Quit();
	}//end quitGame()

	public void exitToMenu()
	{
		SceneManager.LoadScene(0);
	}//end exitToMenu()

	public void setNumberOfPalyers(int numberofplayers)
	{
		numberOfPlayers = numberofplayers;
	}//end setNumberOfPlayers

	public int getNumberOfPlayers()
	{
		return numberOfPlayers;
	}//end getNumberOfPlayers

	public void CreateLobyPLayerList()
	{
		// Appends to the static list without clearing. Calling it twice before resetmenuLists
		// doubles the entries, and each entry spawns a player.
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("LobyPLayer"))
		{
			LobyMechChoice.Add(go.GetComponent<LobyPlayer>().MechChoice);
			numberOfPlayers = LobyMechChoice.Count;
		}//end foreach

	}//end CreateLobyPLayerList()

	public static List<int> returnPlayers()//namestic function(name error but it works)
	{
		return LobyMechChoice;
	}//end returnPlayers()

	public void SetMapChoice(int choice)
	{
		mapChoice = choice;
	}//end setMapChoice()
	/// <summary>
	/// Called by TurnTimer at match end so the next lobby starts empty. mapChoice is kept.
	/// </summary>
	public static void resetmenuLists()
    {
		LobyMechChoice = new List<int>();
		numberOfPlayers = LobyMechChoice.Count;
	}//end resetmenuLists
}
