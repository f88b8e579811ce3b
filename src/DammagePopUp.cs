using UnityEngine;
using TMPro;
using Random = UnityEngine.Random;
public class DammagePopUp : MonoBehaviour
{
    public Transform dammagepopup;
    public TextMeshPro textMesh;
    public float moveYspeed = 20f;
    public float TimeOnScreen = 1f;
    public float yOffsetPos=2f;
    public void setup(){
        textMesh = GetComponent<TextMeshPro>();          
    }
    // Start is called before the first frame update
    void start()
    {
        
    }
    /// <summary>
    /// Spawns a copy of dammagepopup yOffsetPos above the player and destroys it after 2 seconds.
    /// The text goes to the copy's textMesh.
    /// </summary>
    public void create(float dammage,Transform player){
        Vector3 pos=new Vector3(player.position.x,player.position.y+yOffsetPos,player.position.z);
        Transform dammagePopUp=Instantiate(dammagepopup,pos,Quaternion.identity);
        DammagePopUp popUp= dammagePopUp.GetComponent<DammagePopUp>();
        popUp.setup(dammage);
        Destroy(dammagePopUp.gameObject,2f);
    }//end create

    public void setup(float dammage){
        textMesh.SetText(dammage.ToString());
    }//setup
    // Update is called once per frame
    void Update()
    {
        
    }
}
