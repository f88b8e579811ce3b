using UnityEngine;

/// <summary>
/// Pushes the player body every frame along the direction from its own position toward downPoint.
/// </summary>
public class AntiTopple : MonoBehaviour
{
	public Transform downPoint;
	public Rigidbody2D player;

	public firePoint firepoint;

	public float antiToppleForce;  //force applied when the player topples
	public float downAngle; //angle the player is topppling at
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
		downAngle= firepoint.getAngle(player.position, downPoint.position);
		antiTopple(antiToppleForce, downAngle);
    }

	public void antiTopple(float power, float angle)
	{
		angle *= Mathf.Deg2Rad;
		var dirX = (Mathf.Cos(angle)) * power; //calculate the vector along X-axis.vector posetive as angle is clockwise
		var dirY = (Mathf.Sin(angle)) * power; //calculate the vector along Y-axis
		Vector3 dir = new Vector3(dirX, dirY, 0); //setup direction of the vector
		// power is applied in dirX and dirY and again here, so the force grows with its square;
		// antiToppleForce 3 gives magnitude 9.
		player.AddForce(dir * power); //Add force at an angle to the player

	}
}
