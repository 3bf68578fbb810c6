/*
 * Loads the named menu scene one second after ToMenu is called, giving effects time to play before
 * the switch.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

#region Auto-referenced objects

#endregion

#region Potential errors

#endregion

#region Notes

#endregion

public class ReturnToMenu : MonoBehaviour
{
    #region Parameters

    [SerializeField]
    private string menuSceneName = "Menu";

    #endregion

    #region Utilities

    public void ToMenu()
    {
        StartCoroutine(DelayedSceneSwitch());
    }

    #endregion

    #region Coroutines

    IEnumerator DelayedSceneSwitch()
    {
        // Runs on this component, so disabling or destroying it within the second cancels the
        // switch.
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(menuSceneName);
    }

    #endregion
}
