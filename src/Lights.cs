/*
 * On each enable, gathers the Images on this object and its children and switches them on one by
 * one, pausing delay seconds after each, starting from index i.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Lights : MonoBehaviour
{
    private List<Image> _lights;
    public Image[] list;
    public float delay;
    public int i;

    void OnEnable()
    {
        list = GetComponentsInChildren<Image>();
        StartCoroutine(setThemOn());
    }

    IEnumerator setThemOn()
    {
        while(i<list.Length)
        {
            list[i].GetComponent<Image>().enabled = true;
            i++;
            yield return new WaitForSeconds(delay);
        }
        
    }
}
