using UnityEngine;

public class WallTogglerSecondary : MonoBehaviour {
                            
    private WallManager _wallManager;               // wall        
    /// <summary>
    /// Holds the last collider entered, whether or not it was a wall.
    /// </summary>
    private Collider2D lastTriggered;               // for fix to dont disable the same wall if bit enter and exit again

    void OnTriggerEnter2D(Collider2D other)
    {
        // The same wall is not toggled twice in a row, but it toggles again once another collider
        // has been entered in between.
        if (other != lastTriggered)                      // check if the wall was be triggered before
        {
            lastTriggered = other;                    //save wall that was triggered
            if (other.tag == "Wall")
            {                                    // check if the trigger is a wall
                _wallManager = other.gameObject.GetComponent<WallManager>();
                _wallManager.ToggleWallState();           //toggle wall
            }
        }
    }
}
