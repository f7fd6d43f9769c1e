using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : Scene
{
    [Fact]
    public void TruckTwoIsBoughtAndTooFewCoinsWarnForHalfASecond()
    {
        Make<AudioSource>("BtnTap");
        truckSelection garage = Make<truckSelection>();
        garage.coinsTxt = Make<Text>();
        garage.bus = new[] { new GameObject(), new GameObject(), new GameObject() };
        garage.locks = new[] { new GameObject(), new GameObject(), new GameObject() };
        garage.Select = garage.leftBtn = garage.rightBtn = new GameObject();
        garage.notEnoughCoins = new GameObject();
        PlayerPrefs.SetInt("Coins", 6200);
        Engine.Frame();
        garage.right();
        Assert.True(garage.locks[1].activeSelf);
        garage.buy2();
        Assert.Equal("1200", garage.coinsTxt.text);
        Assert.Equal(1, PlayerPrefs.GetInt("truck2"));
        Assert.False(garage.locks[1].activeSelf);
        garage.buy3();
        Assert.True(garage.notEnoughCoins.activeSelf);
        Engine.Run(0.5f);
        Assert.False(garage.notEnoughCoins.activeSelf);
    }
}
