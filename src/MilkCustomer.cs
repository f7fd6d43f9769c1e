/*
 * Acts as a delivery point. While a "Vehicle" waits in its trigger below 2 units per second, a
 * slider fills over three seconds. One bottle then moves from the shop's MilkManager count to
 * DropPointsLeft and the point hides itself; LevelSuccess runs once delivered points equal
 * MilkBottles_Required. A "Player" in the trigger instead fills a tank image over ten seconds,
 * then turns this collider off and the shop's collider on.
 */
using UnityEngine;
using UnityEngine.UI;

public class MilkCustomer : MonoBehaviour
{
    public bool isReceived;
    public GameObject MilkShop;
    public GameObject MilkDrop_Slider;
    public GameObject TankFill_Slider;

    /// <summary>
    /// Seconds accumulated inside the trigger; both fills read it, and nothing here resets it.
    /// </summary>
    public float rate;





    void Start()
    {
        MilkShop = GameObject.Find("MilkShop");
    }

    void OnTriggerStay(Collider collide)
    {
        
        if (collide.gameObject.tag == "Vehicle")
        {
            Debug.Log(collide.gameObject.GetComponent<Rigidbody>().velocity.magnitude);
            if (collide.gameObject.GetComponent<Rigidbody>().velocity.magnitude <2)
            {
                MilkReceived();
            }
        }
        if (collide.gameObject.tag == "Player" )
        {
            MilkTank_Fill();
        }
    }
    public void MilkTank_Fill()
    {
        TankFill_Slider.SetActive(true);
        gameObject.GetComponent<ParticleEmitter>().enabled = true;
        rate += Time.deltaTime;
        // Lerp clamps its fraction, so the fill is rate/10: 0.5 after five seconds and exactly 1
        // from ten seconds on, which the equality test relies on.
        TankFill_Slider.GetComponent<Image>().fillAmount = Mathf.Lerp(0, 1, rate / 10);
        if (TankFill_Slider.GetComponent<Image>().fillAmount == 1 && gameObject.GetComponent<Collider>().enabled)
        {
            gameObject.GetComponent<ParticleEmitter>().emit = false;
            gameObject.GetComponent<Collider>().enabled = false;
            MilkShop.GetComponent<Collider>().enabled = true;
        }


    }
    public void MilkReceived()
    {
        if (MilkShop.GetComponent<MilkManager>().MilkBottles_Current > 0)
        {
            MilkDrop_Slider.SetActive(true);
            rate += Time.deltaTime;
            MilkDrop_Slider.GetComponent<Slider>().maxValue = 4;
            // Reaches the slider maximum of 4 once rate is at least 3; after 1.5 seconds the value
            // is 2.
            MilkDrop_Slider.GetComponent<Slider>().value = Mathf.Lerp(0, 4, rate / 3);
            if (MilkDrop_Slider.GetComponent<Slider>().value == 4 && gameObject.GetComponent<Renderer>().enabled)
            {
                MilkShop.GetComponent<MilkManager>().DropPointsLeft++;
                MilkShop.GetComponent<MilkManager>().MilkBottles_Current--;
                gameObject.GetComponent<Renderer>().enabled = false;
                gameObject.GetComponent<Collider>().enabled = false;
                MilkDrop_Slider.SetActive(false);
                if (MilkShop.GetComponent<MilkManager>().DropPointsLeft == MilkShop.GetComponent<MilkManager>().MilkBottles_Required)
                {
                    GameObject.Find("GameManager").GetComponent<GameManager>().LevelSuccess();
                }
            }
        }
    }
    // Update is called once per frame
   void Update()
   {
    
   }
}
