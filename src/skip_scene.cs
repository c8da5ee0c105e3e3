/*
 * Opens the play screen once, a little over a second after this object first starts in the
 * process. The static flag survives scene reloads, so later instances never record a start time
 * and never call go_play.
 */
using System;
using DG.Tweening;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class skip_scene : MonoBehaviour
{
    private static bool is_skip_first_time = false;

    public GameObject UIController;

    private DateTime time;
    private float time_wait = 1f;

    void Start()
    {
        if (!is_skip_first_time)
        {
            time = DateTime.Now;
        }
    }


    // Update is called once per frame
    void Update()
    {
        if ((DateTime.Now - time).TotalSeconds > time_wait && !is_skip_first_time)
        {
            is_skip_first_time = true;
            UIController.GetComponent<UIControllerFirstMenu>().go_play();
        }
    }
}
