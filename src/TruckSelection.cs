/*
 * Runs the vehicle selection screen. Exactly one vehicle and its matching details object are
 * shown, the left and right buttons step through them, and each choice is stored in PlayerPrefs
 * under "Truck". Start resets the stored value and the index to 0, and Update refreshes the button
 * visibility and returns to the main menu on Escape.
 */
using UnityEngine;

public class TruckSelection : MonoBehaviour {
    public  GameObject[] vehicles;
    public  GameObject[] Details;
    public  GameObject leftbutton;
    public  GameObject rightbutton;
    /// <summary>
    /// Static, so the index is shared by all instances and outlives scene loads until Start resets
    /// it.
    /// </summary>
    private static int selectedTruck =0;
	// Use this for initialization
	void Start () {
        PlayerPrefs.SetInt("Truck", 0);
        selectedTruck = 0;
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel("MainMenu");
        }
        setLeftRightButton(selectedTruck, 0, (vehicles.Length - 1));
    }

    public void OnSelectButtonClick()
    {
        Application.LoadLevel(Application.loadedLevel + 1);

    }
    public void OnBackButtonClick()
    {
        Application.LoadLevel(Application.loadedLevel - 1);

    }
    public void LeftButtonClick()
    {
            // There is no bounds check here; the index stays in range only because
            // setLeftRightButton hides the button at each end.
            selectedTruck--;
            setAllGameObjectsFalse(vehicles,Details);
            setGameObjectActive(vehicles, Details, selectedTruck);
            PlayerPrefs.SetInt("Truck", selectedTruck);
            Debug.Log("Selected Bus" + selectedTruck);
    }
    public void RightButtonClick()
    {
            selectedTruck++;
            setAllGameObjectsFalse(vehicles, Details);
            setGameObjectActive(vehicles, Details, selectedTruck);
            Debug.Log("Selected Bus" + selectedTruck);
            PlayerPrefs.SetInt("Truck", selectedTruck);
    }
   
    void setAllGameObjectsFalse(GameObject[]vehicles ,GameObject []Details)
    {
        // Details is indexed alongside vehicles, so it needs at least as many entries.
        for (int i = 0; i < vehicles.Length; i++)
        {
            vehicles[i].gameObject.SetActive(false);
            Details[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The end checks run after the middle case, so at index 0 only the right button shows and at
    /// the last index only the left one.
    /// </summary>
    void setLeftRightButton(int selectedTrucknumber, int min, int max)
    {
        if (selectedTrucknumber > min && selectedTrucknumber < max)
        {
            rightbutton.SetActive(true);
            leftbutton.SetActive(true);
        }

        if (selectedTruck == min)
        {
            leftbutton.SetActive(false);
            rightbutton.SetActive(true);
        }
        if (selectedTruck == max)
        {
            rightbutton.SetActive(false);
            leftbutton.SetActive(true);
        }
    }

    void setGameObjectActive(GameObject[] vehicles, GameObject[] details, int selectedTruck)
    {
        vehicles[selectedTruck].gameObject.SetActive(true);
        details[selectedTruck].gameObject.SetActive(true);
    }

}
