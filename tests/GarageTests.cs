/*
 * Drives the garage through command strings in the form Host.Run reads, then asserts on which
 * objects Find returns, label texts, sliders, swatch colours, the shown car's material and
 * PlayerPrefs values for money, ownership and choices. Car order, prices and paints come from
 * Host.Prefabs: Car, Truck_A, Truck_B, Taxi, Cop. Most tests send the arrival at GarageTrigger
 * first, because browsing is refused until the shown car has arrived.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class GarageTests : Play
{
    [Fact]
    public void MenuGameOpensTheGarage()
    {
        Load("menu");
        Run("click MenuController Game");
        Assert.Equal("garage", Application.loadedLevelName);
        Assert.NotNull(Find("Car(Clone)"));
    }

    [Fact]
    public void ShownCarDrivesInBrakesAtTheTriggerAndOnlyThenCanBeChanged()
    {
        Load("garage");
        CarController car = Get<CarController>("Car(Clone)");
        // Before the trigger, the car drives in with accel 1000 and NextCar is ignored.
        Assert.Equal(1000, car.accel);
        Run("click Shop NextCar");
        Assert.Null(Find("Truck_A(Clone)"));

        Run("enter Car(Clone) GarageTrigger");
        Assert.True(Get<Shop>("Shop").CanChange);
        Assert.Equal((0f, 1f), (car.accel, car.handbrake));
        // The handbrake is still on after 85 frames and off after 95, so it is released between
        // 1.7 and 1.9 seconds after arrival.
        Run("wait 1.7");
        Assert.Equal(1, car.handbrake);
        Run("wait 0.2");
        Assert.Equal(0, car.handbrake);
    }

    [Fact]
    public void BrowsingWrapsBothWaysAndTheLeavingCarIsGoneThreeSecondsLater()
    {
        Load("garage");
        // PrevCar from the first car wraps to the last, Cop; later, NextCar from Cop wraps back to
        // Car.
        Run("enter Car(Clone) GarageTrigger", "click Shop PrevCar");
        Assert.NotNull(Find("Cop(Clone)"));
        Assert.True(Get<GarageCar>("Car(Clone)").Move);
        Assert.False(Get<Shop>("Shop").CanChange);
        // The leaving car is still found after 145 frames and gone after 155, so it is destroyed
        // about three seconds after leaving.
        Run("wait 2.9");
        Assert.NotNull(Find("Car(Clone)"));
        Run("wait 0.2");
        Assert.Null(Find("Car(Clone)"));

        Run("enter Cop(Clone) GarageTrigger", "click Shop NextCar");
        Assert.NotNull(Find("Car(Clone)"));
    }

    [Fact]
    public void OwnedCarShowsItsCardAndLockedCarsTheirPriceTaxiAndCopIncluded()
    {
        Load("garage", ("Cop", 1), ("3ColorCar", 1));
        Assert.Equal(("DefaultCar", 60f, 50f), (Label("CarNameLabel"), Get<Slider>("SpeedSlider").value, Get<Slider>("BrakeSlider").value));
        Assert.NotNull(Find("PlayBtn"));
        Assert.Null(Find("LockPanel"));
        Assert.Null(Find("BuyColorBtn"));

        Run("enter Car(Clone) GarageTrigger", "click Shop PrevCar");
        Assert.Equal("Cop", Label("CarNameLabel"));
        Assert.NotNull(Find("PlayBtn"));
        Assert.NotNull(Find("BuyColorBtn"));

        // Two steps back from Car reach Taxi, which is locked at 1200, so its card and Play are
        // hidden.
        Run("wait 3", "enter Cop(Clone) GarageTrigger", "click Shop PrevCar");
        Assert.Equal("1200", Label("CostLabel"));
        Assert.Null(Find("PlayBtn"));
        Assert.Null(Find("InfoPanel"));
    }

    [Fact]
    public void BuyingACarTakesItsPriceAndTooFewCoinsBuyNothing()
    {
        Load("garage", ("Money", 600));
        // 600 minus Truck_A's 500 leaves 100, and Truck_A is saved as owned.
        Run("enter Car(Clone) GarageTrigger", "click Shop NextCar", "click Shop PurchaseCar");
        Assert.Equal((100, 1), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("Truck_A")));
        Assert.NotNull(Find("PlayBtn"));
        Assert.Null(Find("LockPanel"));

        // Truck_B costs 800, more than the 100 left, so money and ownership stay unchanged.
        Run("enter Truck_A(Clone) GarageTrigger", "click Shop NextCar", "click Shop PurchaseCar");
        Assert.Equal((100, 0), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("Truck_B")));
        Assert.NotNull(Find("LockPanel"));
    }

    [Fact]
    public void PaintColoursCycleBothWays()
    {
        Load("garage");
        // The default car's paints are Red, Blue and Yellow. Next goes to Blue, then two Prevs go
        // to Red and wrap to Yellow, index 2.
        Run("click Shop NextColor");
        Assert.Equal("Vehicle_Car01_Blue", Paint("Car(Clone)"));
        Run("click Shop PrevColor", "click Shop PrevColor");
        Assert.Equal("Vehicle_Car01_Yellow", Paint("Car(Clone)"));
        Assert.Equal(2, Get<CarInfo>("Car(Clone)").MaterialId);
    }

    [Fact]
    public void ThePaidColourCostsOneHundredOnceAndIsKept()
    {
        Load("garage", ("Money", 150));
        // The first SetColor 2 pays 100 of 150. Going back to colour 0 and then to 2 again costs
        // nothing, leaving 50.
        Run("click Shop SetColor 2", "click Shop SetColor 0", "click Shop SetColor 2");
        Assert.Equal("Vehicle_Car01_Yellow", Paint("Car(Clone)"));
        Assert.Equal((50, 1), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("3ColorCar")));
        Assert.Null(Find("BuyColorBtn"));

        // PlayerPrefs lives in a static dictionary that a scene load does not clear, so the
        // reloaded garage still knows the colour is paid.
        Application.LoadLevel("garage");
        Engine.Frame();
        Run("click Shop SetColor 2");
        Assert.Equal("Vehicle_Car01_Yellow", Paint("Car(Clone)"));
        Assert.Equal(50, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void TooFewCoinsBuyNoPaidColour()
    {
        Load("garage", ("Money", 99));
        Run("click Shop SetColor 2");
        Assert.Equal("Vehicle_Car01_Red", Paint("Car(Clone)"));
        Assert.Equal((99, 0), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("3ColorCar")));
    }

    [Fact]
    public void TheCopKeepsItsPaidColourToo()
    {
        // The Cop's paints are Blue, Red and Green, so colour 2 is Green. 300 minus 100 leaves
        // 200, which stays the same after the reload.
        Load("garage", ("Cop", 1), ("Money", 300));
        Run("enter Car(Clone) GarageTrigger", "click Shop PrevCar", "click Shop SetColor 2");
        Assert.Equal("Vehicle_Ute_Green", Paint("Cop(Clone)"));
        Assert.Null(Find("BuyColorBtn"));

        Application.LoadLevel("garage");
        Engine.Frame();
        Run("enter Car(Clone) GarageTrigger", "click Shop PrevCar");
        Assert.Null(Find("BuyColorBtn"));
        Assert.Equal(200, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void SwatchesTakeTheShownCarsColoursAndHideForASingleColour()
    {
        Load("garage");
        Assert.Equal(Color.blue, Get<Image>("Swatch 1").color);
        Run("enter Car(Clone) GarageTrigger", "click Shop PrevCar");
        // The Cop has a single colour, so the first swatch is no longer found.
        Assert.Null(Find("Swatch 0"));
        Run("wait 3", "enter Cop(Clone) GarageTrigger", "click Shop PrevCar");
        // Taxi's colours are Yellow, Green and Red, so swatch 1 turns green.
        Assert.Equal(Color.green, Get<Image>("Swatch 1").color);
    }

    [Fact]
    public void RewardedVideoGivesFiveHundredCoinsOnlyWhenAnAdIsReady()
    {
        Load("garage");
        // The ad stub answers Finished at once, which adds 500 coins here; with no ad ready, the
        // balance stays the same.
        Run("click Shop ShowRVideo");
        Assert.Equal(500, PlayerPrefs.GetInt("Money"));
        Advertisement.ready = false;
        Run("click Shop ShowRVideo");
        Assert.Equal(500, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void CoinLabelShowsTheBalance()
    {
        Load("garage", ("Money", 321));
        Assert.Equal("321", Label("MoneyLabel"));
    }

    [Fact]
    public void PlaySavesCarAndColourAndOpensTheRace()
    {
        Load("garage", ("Truck_A", 1));
        Run("enter Car(Clone) GarageTrigger", "click Shop NextCar", "click Shop NextColor", "click Shop Play");
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("PlayerCar"), PlayerPrefs.GetInt("Color")));
        Assert.Equal("game", Application.loadedLevelName);
    }
}
