/*
 * Hides the object's Image by scaling its transform to zero at start. After seconds_wait seconds
 * of scaled time it restores scale one, then removes this component so the effect runs once.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class hide_seconds : MonoBehaviour
{
    public float seconds_wait = 1;

    IEnumerator work()
    {
        gameObject.GetComponent<Image>().transform.localScale = Vector3.zero;

        yield return new WaitForSeconds(seconds_wait);

        gameObject.GetComponent<Image>().transform.localScale = Vector3.one;

        Destroy(gameObject.GetComponent<hide_seconds>());
    }

    void Start()
    {
        StartCoroutine(work());
    }

    // Update is called once per frame
    void Update()
    {
    }
}
