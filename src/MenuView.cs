/*
 * Drives a full-screen black Image used as a fade curtain. Awake shows it fully opaque. OpenMotion
 * fades it out over half a second and then hides it. CloseMotion shows it clear and fades it to
 * black over 0.3 seconds, leaving it active so the screen stays covered. Both waits use real time,
 * so they are not affected by Time.timeScale.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CoreSystem;

public class MenuView : ViewBase
{

    [SerializeField,SetComponent("Front")] Image _Front;

    void Awake()
    {
        _Front.gameObject.SetActive(true);
        // Snaps the curtain back onto its anchors so it covers the view before any motion runs.
        _Front.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        _Front.color = new Color(0, 0, 0, 1);
    }

    void Start()
    {
    }


    void Update()
    {
    }

    public IEnumerator OpenMotion()
    {

        _Front.color = new Color(0, 0, 0, 1);

        _Front.gameObject.SetActive(true);

        _Front.DOFade(0, 0.50f).SetEase(Ease.Linear);

        yield return new WaitForSecondsRealtime(0.50f);

        _Front.gameObject.SetActive(false);

        yield break;
    }
    public IEnumerator CloseMotion()
    {
        _Front.color = new Color(0, 0, 0, 0);
        _Front.gameObject.SetActive(true);

        _Front.DOFade(1, 0.30f).SetEase(Ease.Linear);

        // The wait matches the tween length, so a caller yielding on this resumes once the fade
        // has had its full duration.
        yield return new WaitForSecondsRealtime(0.30f);

        yield break;
    }


    public override void SetInitialize(object obj)
    {
    }


    public override void DrawUpdate()
    {
    }
}
