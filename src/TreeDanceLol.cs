/*
 * Bobs the Y scale of every assigned tree in unison, between about 0.95 and 1.15 at speed per
 * second. All of them are reset to 1 on disable.
 */
using UnityEngine;

public class TreeDanceLol : MonoBehaviour
{

    [SerializeField] private RectTransform[] trees;
    private float yScaleValue = 1;
    private bool onWayUp = true;
    [SerializeField] private float speed = 5;
    // Use this for initialization
    void Start()
    {

    }

    private void OnDisable()
    {
        foreach (RectTransform rect in trees)
        {
            // Null entries are skipped here.
            if (rect != null)
            {
                rect.localScale = new Vector3(1, 1, 1);
            }
        }

        // onWayUp is left as it is, so the dance resumes from 1 in whichever direction it was last
        // moving.
        yScaleValue = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (onWayUp)
        {
            yScaleValue += Time.deltaTime * speed;
            if (yScaleValue > 1.15f)
            {
                onWayUp = false;
            }
        }
        else
        {
            yScaleValue -= Time.deltaTime * speed;
            if (yScaleValue < 0.95f)
            {
                onWayUp = true;
            }
        }

        foreach (RectTransform rect in trees)
        {
            rect.localScale = new Vector3(1, yScaleValue, 1);
        }
    }
}
