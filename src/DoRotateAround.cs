/*
 * Rotates this object around target in steps of speed degrees per physics tick to aim. It is
 * driven by the vertical axis during the character's turn and kept within rangeOfAim of a center
 * angle.
 */
using UnityEngine;

public class DoRotateAround : MonoBehaviour
{
    public float speed;
    public Transform target;
    public float maxAngle;
    public float minAngle;
    public float angle;
    public GameObject firepoint;
    public firePoint pointfire;
    public Chartter2dController charter;
    Vector3 zAxis= new Vector3(0f,0f,1f);
    Vector3 refp1 =new Vector3(0f,0f,0f);
    Vector3 refp2= new Vector3(1f,1f,0f);
    public GameObject refrencePoint;
    public float centerAngle;
    public float rangeOfAim;
    public float testtemp;
    public void updateAimRange(){
        centerAngle=pointfire.getAngle(firepoint.transform.position,refrencePoint.transform.position)  ;
        // getAngle from (0,0) to (1,1) is atan2(1,1) = 45 degrees, so a centerAngle of 30 gives
        // limits of -15 and 75.
        rangeOfAim =pointfire.getAngle(refp1,refp2) ;
        minAngle=centerAngle-rangeOfAim;
        maxAngle=centerAngle+rangeOfAim;
    }
    void FixedUpdate()
    {
        updateAimRange();
         angle=pointfire.getFireAngle();
         // Facing left the aim crosses 180 degrees, where the angle would jump to -180.
         if (angle<0 && !charter.isfaceingright()){
             angle+=360;
         }
         if(Input.GetAxis("Vertical")>0  &&  charter.isturn){
             if (charter.isfaceingright()){
                 // The limit is checked before the step, so the angle can pass it by up to speed:
                 // at 74 with max 75 and speed 2 it reaches 76, then stops.
                 if(angle<maxAngle){
                     transform.RotateAround(target.position, zAxis, speed);
                 }
             }else if (angle>minAngle){
                 transform.RotateAround(target.position, zAxis, -speed);
             }
             
         }
         if(Input.GetAxis("Vertical")<0  &&  charter.isturn){
            if(charter.isfaceingright()){
                if (angle>minAngle){
                    transform.RotateAround(target.position, zAxis, -speed);
                }
            }else if(angle<maxAngle && angle>0){
                transform.RotateAround(target.position, zAxis, speed);
            }
            
            
         }
    }//end FixedUpdate()
    // Update is called once per frame
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
