/*
 * Fades a logo in, holds for one second, fades it out, then loads build-index scene 1; each step
 * eases alpha 5% toward its target once per frame and restarts its coroutine until a threshold is
 * passed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Splash : MonoBehaviour
{
    public Image logo;

    public IEnumerator FadeIn () {
        // Each step closes 5% of the gap, so alpha from 0 goes 0.05, then 0.0975, only approaching
        // 1, and the 0.98 check ends the fade.
        logo.color= new Color (1f, 1f, 1f,  Mathf. Lerp (logo.color.a, 1f, 0.05f));
        yield return new WaitForEndOfFrame();

        if(logo.color.a > 0.98f) {
            yield return new WaitForSeconds(1);
            StartCoroutine(FadeOut());
        }else{
            StartCoroutine(FadeIn());
        }
    }

    public IEnumerator FadeOut (){
        logo.color= new Color (1f, 1f, 1f,  Mathf. Lerp (logo.color.a, 0f, 0.05f));
        yield return new WaitForEndOfFrame();

        if(logo.color.a < 0.02f){
            logo.color = new Color(1,1,1,0);
            yield return new WaitForSeconds(1);
            ChangeLevel();
        }else{
            StartCoroutine(FadeOut());
        }
    }

    private void ChangeLevel(){
        SceneManager.LoadScene(1);
    }

    private void Start(){
        StartCoroutine(FadeIn());
    }
}
