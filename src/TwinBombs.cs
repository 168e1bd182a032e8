using UnityEngine;
using System.Collections;

public class TwinBombs : MonoBehaviour
{
    public GameObject SharedShield;
    public Twin UpTwin, DownTwin;
    public float TimeToGetShield;
    
    private void Start()
    {
        UpTwin.UpTwin = true;
        DownTwin.UpTwin = false;

        // The shield starts on the upper twin.
        UpTwin.ObtainShield(SharedShield);
    }

    void GetShield(Twin requestingTwin)
    {
        StartCoroutine("DoGiveShield", requestingTwin);
    }

    IEnumerator DoGiveShield(Twin requestingTwin)
    {
        // Not happy with this, but I don't want UpTwin obtaining shield when Boss is not even started
        if (UpTwin == null || DownTwin == null) yield break;

        // The other twin's lights go off at once, but the shield moves only after TimeToGetShield.
        if (requestingTwin != UpTwin) UpTwin.LoseShield();
        if (requestingTwin != DownTwin) DownTwin.LoseShield();

        yield return new WaitForSeconds(TimeToGetShield);

        // Not happy with this, but I don't want UpTwin obtaining shield when Boss is not even started
        if (UpTwin == null || DownTwin == null) yield break;

        requestingTwin.ObtainShield(SharedShield);
    }


    /// <summary>
    /// Either twin's death destroys the shared shield for good. The component removes itself once
    /// both are gone.
    /// </summary>
    void TwinDied(Twin deadTwin)
    {
        if (deadTwin == UpTwin)
            UpTwin = null;
        if (deadTwin == DownTwin)
            DownTwin = null;

        if (SharedShield != null)
        {
            Destroy(SharedShield);
            SharedShield = null;
        }

        // Destroys only this component, not its GameObject.
        if (UpTwin == null && DownTwin == null) Destroy(this);
    }
    
}
