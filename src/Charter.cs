using UnityEngine;

/// <summary>
/// Pilot that rides its Mech at the CharterPos sit point and mirrors the mech's facing.
/// </summary>
public class Charter : MonoBehaviour
{
	public GameObject Mech;
	public Chartter2dController controll;
	public Vector3 sitpos;
	private CharterPos charpos;
	private bool faceingRight;
	void Start()
	{
		charpos = Mech.GetComponentInChildren<CharterPos>();
		controll = Mech.GetComponentInChildren<Chartter2dController>();
		sitpos = charpos.returnPos();
		transform.position = sitpos;
		faceingRight = true;
	}//end start()


	// Update is called once per frame
	void Update()
	{
		if (Mech != null)
		{
			sitpos = charpos.returnPos();
			transform.position = sitpos;
			flip();
		}
		// Destroyed Unity objects compare equal to null, so the pilot removes itself once its mech
		// is destroyed.
		if (Mech == null)
		{
			Destroy(gameObject);//destroys the game object if there is no mech assigned for it to sit on
		}
	}//end update()
	public void SetMech(GameObject mech)
	{
		Mech = mech;
	}//end SetMech()
	/// <summary>
	/// Same input rule as Chartter2dController, so pilot and mech flip together. Each keeps its own
	/// faceingRight, both starting true.
	/// </summary>
	public void flip()
	{
			if (controll.isturn)
			{
                if (Input.GetAxis("Horizontal") > 0 && !faceingRight){
                    transform.Rotate(0f, 180f, 0f);
                    faceingRight=true;
                }

                if (Input.GetAxis("Horizontal") < 0 && faceingRight){
                    transform.Rotate(0f, 180f, 0f);
                    faceingRight=false;
                }

			}//end if
	}//end flip()

}
