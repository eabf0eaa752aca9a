/*
 * Holds a boost's ID and price, plus a UI row showing a boost. On Start, an in-app-purchase row
 * fills its price text with the string the game controller's iapController returns for boostID.
 * Other rows keep the price text already set.
 */
using UnityEngine;
using UnityEngine.UI;



public class SingleBoostData
{
    public string BoostID = string.Empty;

    public double BoostPrice;
}

public class SingleBoostItem : MonoBehaviour
{
    [SerializeField]
    Text titleText;

    [SerializeField]
    Image icon;

    [SerializeField]
    Text shortDesc;

    [SerializeField]
    Text price;

    [SerializeField]
    Text xMultiplier;

    [SerializeField]
    public string betterDesc;

    [SerializeField]
    public string boostID;

    [SerializeField]
    public bool   isIAP;

    // Use this for initialization
    void Start ()
    {        
        if (isIAP)
        {
            price.text = Singleton<GameController>.Instance.iapController.ReturnItemPrice(boostID);
        }
	}

    // Update is called once per frame
    void Update ()
	{
		
	}
}
