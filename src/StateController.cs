/*
 * Holds game-wide state in a singleton: the colour ability flags, the death flag, the light count
 * and the respawn point. Start subscribes to MovementController's pickup events, so each colour
 * taken sets its flag. Spawner updates the respawn point.
 */
using UnityEngine;

public enum VerticalState
{
    Idle,
    Jumping,
    JumpHang,
    Falling,
    Float
}

public enum HorizontalState
{
    Idle,
    Moving
}

public class StateController : MonoBehaviour
{
    public static StateController Instance;
    [SerializeField]
    private MovementController movementController;
    
    protected VerticalState verticalState;
    protected HorizontalState horizontalState;
    public bool hasRed;
    public bool hasGreen;
    public bool hasBlue;

    public bool isPlayerDead;

    public int lightCollected;

    public Vector3 respawnPoint;

    private void Awake()
    {
        // The first instance to wake is kept; later ones remove only this component and leave
        // their GameObject.
        if(Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(this);
            
        }
    }

    void Start()
    {
        // Runs after every Awake and needs movementController assigned.
        AddListeners();
    }

    private void AddListeners()
    {
        movementController.OnRedTaken += SetHasRed;
        movementController.OnGreenTaken = SetHasGreen;
        movementController.OnBlueTaken += SetHasBlue;
    }

    private void SetHasRed()
    {
        hasRed = true;
    }

    private void SetHasGreen()
    {
        hasGreen = true;
    }

    private void SetHasBlue()
    {
        hasBlue = true;
    }

    public void SetSpawnPoint(GameObject spawnPoint)
    {
        respawnPoint = spawnPoint.transform.position;
        Debug.Log("respawn Set to: "+ respawnPoint);
        // Reaching a spawn point clears the death flag, which ends MovementController's per-frame
        // respawn teleport.
        isPlayerDead = false;
    }



}
