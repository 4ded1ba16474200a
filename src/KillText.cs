/*
 * Shows the kill total from LockingLevel on this object's Text component, refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class KillText : MonoBehaviour {
    public static int KillEnmey = 0;
    private Text Kill;
    private void Start()
    {
        KillEnmey = 0;
        Kill = GetComponent<Text>();
    }
    // Update is called once per frame
    void Update () {
        // The "0" format prints the total with no decimals.
        Kill.text = LockingLevel.TotalKillEnemy.ToString("0");
	}
}
