using UnityEngine;

/// <summary>
/// fireAngle is the direction in degrees between firepoint and aimIndicator, recomputed every
/// frame.
/// </summary>
public class firePoint : MonoBehaviour
{
	[SerializeField]
	public GameObject firepoint;

	[SerializeField]
	public GameObject aimIndicator;

	public float fireAngle;
	private Vector2 firepointPos;
	private Vector2 aimIndicatorPos;
    
	//function for getting an angle between 2 points on the unity screen
	public float getAngle(Vector2 me, Vector2 target)
	{
		// Atan2 yields -180 to 180 degrees, 0 along +x and counterclockwise positive. A target at
		// (0,1) from the origin gives 90.
		return Mathf.Atan2(target.y - me.y, target.x - me.x) * Mathf.Rad2Deg;
	}//end getangle()

	public float getFireAngle()//returns the aingle variable
	{
		return fireAngle;
	}//end getFireAngle()
	private void start()
	{
		firepointPos = firepoint.transform.position;//firepoint position as a vector 2
		aimIndicatorPos = aimIndicator.transform.position;//aim indicator position as a vector 2
		fireAngle = getAngle(aimIndicatorPos, firepointPos);//launches a angle function for the angle between the points
	}//end start()
	 //Update is called once per frame
	private void Update()
	{
		//gets the angle ebtween the firepoint and the aimpoint which is the x and y location on the players own screen
		firepointPos = firepoint.transform.position;//firepoint position as a vector 2
		aimIndicatorPos = aimIndicator.transform.position;//aim indicator position as a vector 2
		// Scripts reading fireAngle in their own Update may see last frame's value, depending on
		// script order.
		fireAngle = getAngle(firepointPos, aimIndicatorPos);//launches a angle function for the angle between the two points
	}//end update()
}//end class
