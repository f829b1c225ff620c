/*
 * Pages through seven tutorial objects, showing only the one at pageIndex and hiding the rest,
 * with arrows that stop at the first and last page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class tutorials : MonoBehaviour
{
    private AudioSource button;
    public GameObject[] tutorialsprites;
    private int pageIndex = 0;
    // Start is called before the first frame update
    void Start()
    {
        button = GetComponent<AudioSource>();
        spriteonoff();
        tutorialsprites[pageIndex].SetActive(true);
    }

    /// <summary>
    /// Hides elements 0 to 6 by fixed index, so tutorialsprites must hold at least seven objects.
    /// </summary>
    public void spriteonoff()
    {
        tutorialsprites[0].SetActive(false);
        tutorialsprites[1].SetActive(false);
        tutorialsprites[2].SetActive(false);
        tutorialsprites[3].SetActive(false);
        tutorialsprites[4].SetActive(false);
        tutorialsprites[5].SetActive(false);
        tutorialsprites[6].SetActive(false);
    }

    public void rightplus()
    {
        // At page 6 the index stays put, but the click still plays and the page is redrawn.
        if(pageIndex<6)
        pageIndex = pageIndex + 1;
        button.Play();
        spriteonoff();
        tutorialsprites[pageIndex].SetActive(true);
    }

    public void leftminus()
    {
        if (pageIndex>0)
        pageIndex = pageIndex - 1;
        button.Play();
        spriteonoff();
        tutorialsprites[pageIndex].SetActive(true);
    }

    public void back()
    {
        button.Play();
        SceneManager.LoadScene("mainmenu", LoadSceneMode.Single);
    }
}
