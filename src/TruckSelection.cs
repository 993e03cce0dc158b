using UnityEngine;

public class TruckSelection : MonoBehaviour {
    public  GameObject[] vehicles;
    public  GameObject[] Details;
    public  GameObject leftbutton;
    public  GameObject rightbutton;
    private static int selectedBus =0;
	// Use this for initialization
	void Start () {
        PlayerPrefs.SetInt("Truck", 0);
        selectedBus = 0;
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel("MainMenu");
        }
        setLeftRightButton(selectedBus, 0, (vehicles.Length - 1));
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
            selectedBus--;
            setAllGameObjectsFalse(vehicles,Details);
            setGameObjectActive(vehicles, Details, selectedBus);
            PlayerPrefs.SetInt("Truck", selectedBus);
            Debug.Log("Selected Bus" + selectedBus);
    }
    public void RightButtonClick()
    {
            selectedBus++;
            setAllGameObjectsFalse(vehicles, Details);
            setGameObjectActive(vehicles, Details, selectedBus);
            Debug.Log("Selected Bus" + selectedBus);
            PlayerPrefs.SetInt("Truck", selectedBus);
    }
   
    void setAllGameObjectsFalse(GameObject[]vehicles ,GameObject []Details)
    {
        for (int i = 0; i < vehicles.Length; i++)
        {
            vehicles[i].gameObject.SetActive(false);
            Details[i].gameObject.SetActive(false);
        }
    }
    void setLeftRightButton(int selectedBusnumber, int min, int max)
    {
        if (selectedBusnumber > min && selectedBusnumber < max)
        {
            rightbutton.SetActive(true);
            leftbutton.SetActive(true);
        }

        if (selectedBus == min)
        {
            leftbutton.SetActive(false);
            rightbutton.SetActive(true);
        }
        if (selectedBus == max)
        {
            rightbutton.SetActive(false);
            leftbutton.SetActive(true);
        }
    }

    void setGameObjectActive(GameObject[] vehicles, GameObject[] details, int selectedBus)
    {
        vehicles[selectedBus].gameObject.SetActive(true);
        details[selectedBus].gameObject.SetActive(true);
    }

}
