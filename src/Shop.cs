/*
 * Garage screen where the player browses, buys and recolours cars, then starts a race. Start seeds
 * missing PlayerPrefs keys, builds the ownership lists and spawns car 0; NextCar and PrevCar send
 * the shown car away and spawn a neighbour. GUISettings picks the lock, play and colour controls
 * from UserCars and UserMaterials, both indexed by CurrentCar in the key order Car, Truck_A,
 * Truck_B, Taxi, Cop, so Cars must follow that order. Money changes are written back to
 * PlayerPrefs, and Play saves the choice and loads the "game" scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    public Text MoneyLabel;

    private int Money;

    public Text CarNameLabel;
    public Slider SpeedSlider;
    public Slider BrakeSlider;

    public GameObject InfoPanel;

    public GameObject[] Cars;

    /// <summary>
    /// Set from the prefab when a car is spawned and from the spawned copy by the colour methods;
    /// read for price, stats and the saved colour.
    /// </summary>
    private CarInfo carInfo;
	public CarInfo CurCarInfo;
    /// <summary>
    /// Ownership flag per car in Cars order; a value above 0 means owned. Rebuilt by CheckSettings.
    /// </summary>
    List<int> UserCars = new List<int>();
    /// <summary>
    /// Indexed like UserCars; a value above 0 means the paid third colour is owned.
    /// </summary>
    List<int> UserMaterials = new List<int>();

    public GameObject Spawner;

    /// <summary>
    /// Index into Cars, UserCars and UserMaterials; kept in range by the wrap-around in NextCar and
    /// PrevCar.
    /// </summary>
    int CurrentCar = 0;
    GameObject CurCar;

    public bool CanChange = false;

    public GameObject PurchaceBtn;
    public GameObject PlayBtn;
    public GameObject LockPanel;
    public GameObject ColorPanel;

    public Text CostLabel;

    public GameObject BuyColorBtn;
    private ShowAd _Ads;
    void Start()
    {
        StoreInit();

        Money = PlayerPrefs.GetInt("Money");
        
        _Ads = GetComponent<ShowAd>();

        SetCar(CurrentCar);
    }

    public void ShowRVideo()
    {
        // The reward of 500 is added only when the ad call returns true, and saved at once.
        bool _result = _Ads.PlayUnityVideoAd();

        Debug.Log("RewardedVideo is show:" + _result);

        if (_result == true)
        {
            Money = Money + 500;
            PlayerPrefs.SetInt("Money", Money);
        }
    }


    void SetCar(int i)
    {
        SpawnCar(Cars[i]);

        GUISettings();
    }

    void GUISettings()
    {
        // Locked cars hide the stats panel, play button and colour panel and show the price
        // instead.
        if (UserCars[CurrentCar] > 0)
        {
            CarInfoInit(true);
            LockPanel.SetActive(false);
            PlayBtn.SetActive(true);
            ColorPanel.SetActive(true);
        }
        else
        {
            CarInfoInit(false);
            LockPanel.SetActive(true);
            CostLabel.text = carInfo.Value + "";
            PlayBtn.SetActive(false);
            ColorPanel.SetActive(false);
        }

        // The buy-colour button stays visible until the paid colour of this car is owned.
        if (UserMaterials[CurrentCar] > 0)
        {
            BuyColorBtn.SetActive(false);
        }
        else
        {
            BuyColorBtn.SetActive(true);
        }
    }

    void GoAway()
    {
        CurCar.GetComponent<GarageCar>().Move = true;

        // The outgoing car stays for three seconds while it drives off, so it overlaps the newly
        // spawned one.
        Destroy(CurCar, 3f);
    }

    public void SpawnCar(GameObject Car)
    {
        CurCar = Instantiate(Car, Spawner.transform.position, Spawner.transform.rotation) as GameObject;
        CurCar.AddComponent<GarageCar>();

        // Driving, AI, waypoint and helper components are turned off so the showroom copy stays
        // still.
        CurCar.GetComponent<RCCCarControllerV2>().enabled = false;
        CurCar.GetComponent<UnityStandardAssets.Vehicles.Car.CarAIControl>().enabled = false;
        CurCar.GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>().enabled = false;

		// Read from the prefab rather than the spawned copy, so price and stats come from the
		// asset.
		carInfo = Car.GetComponent<CarInfo>();


        CurCar.GetComponent<CarHelper>().enabled = false;
    }

    void EmulateFirstStart()
    {
    }

    void StoreInit()
    {
        EmulateFirstStart();

        // Seeds defaults on first run: "Car" starts at 1 so the first car is owned, while other
        // cars and colours start at 0.
        if (!PlayerPrefs.HasKey("Money"))
        {
            PlayerPrefs.SetInt("Money", 0);
        }

        if (!PlayerPrefs.HasKey("Car"))
        {
            PlayerPrefs.SetInt("Car", 1);
        }
        else
        {
            UserCars.Add(PlayerPrefs.GetInt("Car"));
        }

        if (!PlayerPrefs.HasKey("Truck_A"))
        {
            PlayerPrefs.SetInt("Truck_A", 0);
        }
        else
        {
            UserCars.Add(PlayerPrefs.GetInt("Truck_A"));
        }

        if (!PlayerPrefs.HasKey("Truck_B"))
        {
            PlayerPrefs.SetInt("Truck_B", 0);
        }
        else
        {
            UserCars.Add(PlayerPrefs.GetInt("Truck_B"));
        }

        if (!PlayerPrefs.HasKey("Taxi"))
        {
            PlayerPrefs.SetInt("Taxi", 0);
        }
        else
        {
            UserCars.Add(PlayerPrefs.GetInt("Taxi"));
        }

        if (!PlayerPrefs.HasKey("Cop"))
        {
            PlayerPrefs.SetInt("Cop", 0);
        }
        else
        {
            UserCars.Add(PlayerPrefs.GetInt("Cop"));
        }


        if (!PlayerPrefs.HasKey("Color"))
        {
            PlayerPrefs.SetInt("Color", 0);
        }



        if (!PlayerPrefs.HasKey("PlayerCar"))
        {
            PlayerPrefs.SetInt("PlayerCar", 0);
        }

        if (!PlayerPrefs.HasKey("3ColorCar"))
        {
            PlayerPrefs.SetInt("3ColorCar", 0);
        }

        if (!PlayerPrefs.HasKey("3ColorTruck_A"))
        {
            PlayerPrefs.SetInt("3ColorTruck_A", 0);
        }

        if (!PlayerPrefs.HasKey("3ColorTruck_B"))
        {
            PlayerPrefs.SetInt("3ColorTruck_B", 0);
        }

        // CheckSettings clears both lists first, so they end with exactly five entries each
        // whatever the branches above added.
        CheckSettings();
    }

    void CheckSettings()
    {
        //Clear
        UserCars.Clear();
        UserMaterials.Clear();


        //Check Cars
        UserCars.Add(PlayerPrefs.GetInt("Car"));
        UserCars.Add(PlayerPrefs.GetInt("Truck_A"));
        UserCars.Add(PlayerPrefs.GetInt("Truck_B"));
        UserCars.Add(PlayerPrefs.GetInt("Taxi"));
        UserCars.Add(PlayerPrefs.GetInt("Cop"));


        //Check Colors
        UserMaterials.Add(PlayerPrefs.GetInt("3ColorCar"));
        UserMaterials.Add(PlayerPrefs.GetInt("3ColorTruck_A"));
        UserMaterials.Add(PlayerPrefs.GetInt("3ColorTruck_B"));
        // Keys not seeded by StoreInit read as 0 through the PlayerPrefs.GetInt default, which
        // counts as not owned.
        UserMaterials.Add(PlayerPrefs.GetInt("3ColorTaxi"));
        UserMaterials.Add(PlayerPrefs.GetInt("3ColorCop"));
    }

    void CarInfoInit(bool Visibility)
    {
        InfoPanel.SetActive(Visibility);

        if (Visibility == true)
        {
            CarNameLabel.text = carInfo.Name;
            SpeedSlider.value = carInfo.Speed;
            BrakeSlider.value = carInfo.Brake;
        }
    }

    public void NextCar()
    {
        if (CanChange == true)
        {
            GoAway();
            // Wraps around: with five cars, index 4 goes to 0.
            if (CurrentCar < Cars.Length - 1)
            {
                CurrentCar++;
            }
            else
            {
                CurrentCar = 0;
            }
            SetCar(CurrentCar);
        }
    }

    public void PrevCar()
    {
        if (CanChange == true)
        {
            GoAway();
            if (CurrentCar > 0)
            {
                CurrentCar--;
            }
            else
            {
                CurrentCar = Cars.Length - 1;
            }
            SetCar(CurrentCar);
        }
    }

    public void NextColor()
    {
        carInfo = CurCar.GetComponent<CarInfo>();

        int CurMaterialId = carInfo.MaterialId;
        // Cycles through the car's material array; with three materials, index 2 goes to 0.
        if (CurMaterialId < carInfo.material.Length - 1)
        {
            CurMaterialId++;
        }
        else
        {
            CurMaterialId = 0;
        }
        carInfo.SetMaterial(CurMaterialId);
    }

    public void PrevColor()
    {
        carInfo = CurCar.GetComponent<CarInfo>();

        int CurMaterialId = carInfo.MaterialId;
        if (CurMaterialId > 0)
        {
            CurMaterialId--;
        }
        else
        {
            CurMaterialId = carInfo.material.Length - 1;
        }
        carInfo.SetMaterial(CurMaterialId);
    }

    public void SetColor(int i)
    {
        if (i == 2)
        {
            // Material 2 is the paid colour costing 100: it is charged only while the buy button
            // shows, applied freely once owned, and nothing happens if it is not owned and money
            // is short.
            if (Money >= 100 && BuyColorBtn.active == true)
            {
                Money = Money - 100;
                PlayerPrefs.SetInt("Money", Money);
                
                BuyMaterial(i);
            }
            else if (BuyColorBtn.active == false)
            {
                carInfo = CurCar.GetComponent<CarInfo>();
                carInfo.SetMaterial(i);
            }
        }
        else
        {
            carInfo = CurCar.GetComponent<CarInfo>();
            carInfo.SetMaterial(i);
        }
    }

    void BuyMaterial(int i)
    {
        // Maps CurrentCar to its colour key; indexes outside 0 to 4 write nothing.
        switch (CurrentCar)
        {
            case 0:
                PlayerPrefs.SetInt("3ColorCar", 1);
                break;
            case 1:
                PlayerPrefs.SetInt("3ColorTruck_A", 1);
                break;
            case 2:
                PlayerPrefs.SetInt("3ColorTruck_B", 1);
                break;
            case 3:
                PlayerPrefs.SetInt("3ColorTaxi", 1);
                break;
            case 4:
                PlayerPrefs.SetInt("3ColorCop", 1);
                break;
            default:
                break;
        }
        carInfo = CurCar.GetComponent<CarInfo>();
        carInfo.SetMaterial(i);

        BuyColorBtn.SetActive(false);
        // Refreshing the lists keeps GUISettings from showing the buy button again on a later
        // visit to this car.
        CheckSettings();
    }

    public void PurchaseCar()
    {
        if (Money >= carInfo.Value)
        {
            Money = Money - carInfo.Value;
            Buy();
        }
        else
        {
            Debug.Log("Not Enought money!");
        }
    }

    void Buy()
    {
        // No case 0: the first car is owned from the start through the seeded "Car" key.
        switch (CurrentCar)
        {
            case 1:
                PlayerPrefs.SetInt("Truck_A", 1);
                break;
            case 2:
                PlayerPrefs.SetInt("Truck_B", 1);
                break;
            case 3:
                PlayerPrefs.SetInt("Taxi", 1);
                break;
            case 4:
                PlayerPrefs.SetInt("Cop", 1);
                break;
            default:
                break;
        }
        PlayerPrefs.SetInt("Money", Money);
        // Lists are reloaded before GUISettings so it sees the new ownership flag.
        CheckSettings();
        CarInfoInit(true);
        GUISettings();
        LockPanel.SetActive(false);
        PlayBtn.SetActive(true);
    }

    public void Play()
    {
        PlayerPrefs.SetInt("PlayerCar", CurrentCar);
        // MaterialId comes from whichever CarInfo carInfo last pointed to, prefab or spawned copy.
        PlayerPrefs.SetInt("Color", carInfo.MaterialId);

        PlayerPrefs.Save();
        Application.LoadLevel("game");
    }


    void Update()
    {
        // Refreshed every frame so reward and purchase changes show without extra calls.
        MoneyLabel.text = Money + "";
    }
}
