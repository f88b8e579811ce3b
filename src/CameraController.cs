/*
 * Moves the camera to follow the current turn's player or a projectile in flight, and lets the
 * right mouse button drag Camera.main around. Each Update reads the turn index from turnTimer to
 * refresh the player, gathers objects tagged "Projectile", then follows the first of them until it
 * is destroyed. It only returns to the player when no projectile is tracked and that player's
 * isturn is set. inAir records whether a projectile is being followed, and TurnTimer reads it
 * through GetInAir to hold back the next turn.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public TurnTimer turnTimer;
    public GameObject player;
    public int playerindex;
    public GameObject Projectile;
    public bool inAir;
    public List<GameObject> projectileList = new List<GameObject>();
    public Chartter2dController playerControll;
    private Vector3 playerTransPos;
    public Vector3 Origin;
    private Vector3 Difrence;
    private bool drag; 
    private bool tIsTurn;
    void LateUpdate()
    {
        if (Input.GetMouseButton(1))
        {
            // Offset of the cursor's world point from the camera; Origin is captured only on the
            // first frame of a press, so Origin minus this offset keeps the grabbed world point
            // under the cursor.
            Difrence = Camera.main.ScreenToWorldPoint(Input.mousePosition) - Camera.main.transform.position;
            if (drag == false)
            {
                drag = true;
                Origin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
        }
        else
        {
            drag = false;
        }
        if (drag)
        {
            Camera.main.transform.position = Origin - Difrence;
        }
    }
    // Start is called before the first frame update

    void Start()
    {
        playerindex = turnTimer.GetTurnindex();
        player = turnTimer.playerlist[playerindex];
        playerControll = player.GetComponent<Chartter2dController>();
        tIsTurn = playerControll.getIsTurn();
        inAir = false;
        playerTransPos = new Vector3(player.transform.position.x, player.transform.position.y, -10);
        transform.position = Vector3.Lerp(transform.position, playerTransPos, Time.deltaTime * 2);
    }

    // Update is called once per frame
    void Update()
    {
        BuildPlayer();
        BuildProjectileList();
        if (projectileList.Count != 0)
        {
            toProjectile();
        }
        // After a shot isturn is cleared, so until the next turn starts the camera stays where the
        // projectile left it.
        if (projectileList.Count == 0&&tIsTurn)
        {
            toPlayer();
        }
    }
    public void toPlayer()
    {
        playerTransPos = new Vector3(player.transform.position.x, player.transform.position.y, -10);
        // Lerp by Time.deltaTime * 2 closes a fraction of the gap on each call; at 60 fps that is
        // about 3.3%, so the camera eases toward the player with z held at -10.
        transform.position = Vector3.Lerp(transform.position, playerTransPos, Time.deltaTime * 2);
    }
    public void BuildPlayer()
    {
        playerindex = turnTimer.GetTurnindex();
        player = turnTimer.playerlist[playerindex];
        playerControll = player.GetComponent<Chartter2dController>();
        tIsTurn = playerControll.getIsTurn();
    }
    public void toProjectile()
    {
        if (projectileList[0] == null)
        {
            inAir = false;
            // A destroyed projectile compares equal to null; the list is emptied so the next frame
            // rebuilds it from the projectiles still in the scene.
            projectileList = new List<GameObject>();
        }
        else if (projectileList[0] != null)
        {
            Projectile = projectileList[0];
            inAir = true;
            transform.position = new Vector3(Projectile.transform.position.x, Projectile.transform.position.y, -10);
        }
    }
    public void BuildProjectileList()
    {
        GameObject[] projectiles = GameObject.FindGameObjectsWithTag("Projectile");
        foreach (GameObject prof in projectiles)
        {
            // Items are appended without clearing, so entries repeat across frames until
            // toProjectile or NewList empties the list.
            projectileList.Add(prof);
        }

    }
    public bool GetInAir()
    {
        return inAir;
    }
    public void NewList()
    {
        projectileList = new List<GameObject>();
    }
}
