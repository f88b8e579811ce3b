using UnityEngine;

public class CharterPos : MonoBehaviour
{
	public Vector3 sitpos;
	public Transform SitPos;
	// Start is called before the first frame update
	void Start()
	{
		sitpos = SitPos.TransformPoint(Vector3.zero);
	}

	// Update is called once per frame
	void Update()
	{
		sitpos = SitPos.TransformPoint(Vector3.zero);
	}

	public Vector3 returnPos()
	{
		// TransformPoint(zero) is SitPos's world position, read fresh on each call rather than
		// taken from sitpos.
		return SitPos.TransformPoint(Vector3.zero);
	}

}
