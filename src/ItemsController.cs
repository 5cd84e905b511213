/*
 * Keeps a calculator on/off setting in the PlayerPrefs key "Calculator", where 0 means never set,
 * 1 means off and 2 means on. Start turns an unset value into on, hides the calculator object when
 * the setting is off and sets the checkbox's starting state. Switch flips the stored value and the
 * checkbox's startsChecked.
 */
using UnityEngine;

public class ItemsController : MonoBehaviour {
    public GameObject calculator;
    public UICheckbox checkbox;

    bool first;

    void Awake ()
    {
        first = true;
    }

	// Use this for initialization
	void Start () 
    {
        // GetInt returns 0 for a missing key, so a first run stores 2 and counts as on.
        if ( PlayerPrefs.GetInt("Calculator") == 0 )
        {
            print ("PlayerPrefs.GetInt(Calculator) == 0");
            CalculatorOn();
        }
        print (PlayerPrefs.GetInt("Calculator"));
        if ( PlayerPrefs.GetInt("Calculator") == 1 && calculator != null )
            calculator.SetActive(false);

        if (checkbox != null)
        {
            if (PlayerPrefs.GetInt("Calculator") == 1)
                checkbox.startsChecked = false;
            else if (PlayerPrefs.GetInt("Calculator") == 2)
                checkbox.startsChecked = true;
        }
        
	}
	
    public void Switch ()
    {
        // The first call after Awake only clears the flag, and later calls toggle the setting.
        if (first)
        {
            first = false;
            return;
        }
        print ("Switch");
        if ( PlayerPrefs.GetInt("Calculator") == 1 )
        {
            CalculatorOn();
            checkbox.startsChecked = true;
        }
        else if ( PlayerPrefs.GetInt("Calculator") == 2 )
        {
            CalculatorOff();
            checkbox.startsChecked = false;
        }
    }

    public void CalculatorOff ()
    {
        PlayerPrefs.SetInt("Calculator", 1 );
    }
    public void CalculatorOn ()
    {
        PlayerPrefs.SetInt("Calculator", 2 );
    }

	// Update is called once per frame
	void Update () 
    {
	
	}
}
