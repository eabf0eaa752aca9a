using UnityEngine;
using UnityEngine.UI;

public class LocHelper : MonoBehaviour
{
    [SerializeField]
    private string locKey;
    [SerializeField]
    private int additionalNumber;

    private Text thisLabel;

    // Start is called before the first frame update
    void Start()
    {
        thisLabel = this.gameObject.GetComponent<Text>();

        // A zero number means a plain lookup, so 0 is never passed into a format. The text is set
        // once, at start.
        if (additionalNumber != 0)
        {
            thisLabel.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetFormattedString(locKey, additionalNumber);
        }
        else
        {
            thisLabel.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString(locKey);
        }


    }

    // Update is called once per frame
    void Update()
    {

    }
}
