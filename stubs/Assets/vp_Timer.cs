// Stand-in for the UFPS timer vp_Timer: In(delay, callback) runs the callback once after the delay,
// counted on the engine stand-in's scaled clock (Time.time), from a hidden DontDestroyOnLoad runner (see README).
using System.Collections;
using UnityEngine;

public class vp_Timer : MonoBehaviour
{
    public delegate void Callback();

    public static void In(float delay, Callback callback)
    {
        // Looked up each time: the host's reset forgets every object, the runner included.
        vp_Timer runner = FindObjectOfType<vp_Timer>();
        if (runner == null)
        {
            GameObject go = new GameObject("vp_Timer");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<vp_Timer>();
        }
        runner.StartCoroutine(runner.RunAfter(delay, callback));
    }

    private IEnumerator RunAfter(float delay, Callback callback)
    {
        yield return new WaitForSeconds(delay);
        callback();
    }
}
