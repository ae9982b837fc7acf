/*
 * Shows one car model at a time in the showroom. NextCar activates the image whose model id
 * matches the given car, applies its colour, tyre and decal, and hides every other image. The
 * Update methods then restyle that remembered car.
 */
using UnityEngine;

public class CarImageManager : MonoBehaviour
{
    public CarImageScript[] images;
    private CarImageScript currentCar;
    public Camera showcaseCarProjector;
    public static CarImageManager instance;

    // Use this for initialization
    void Start()
    {
        // Set in Start rather than Awake, so other scripts see null until this Start has run; with
        // several managers, the last one to start wins.
        instance = this;
    }
    public void NextCar(CarInfoScript carInfoScript)
    {
        if (carInfoScript == null)
        {
            return;
        }

        // If several images share the model id, all are shown and currentCar ends as the last of
        // them. If none match, all are hidden and currentCar keeps its old value.
        for (int i = 0; i < images.Length; i++)
        {
            if (images[i].carModelID == carInfoScript.Model_id)
            {
                Game.Logging(i + " Model ID " + images[i].carModelID);

                images[i].gameObject.SetActive(true);

                images[i].UpdateCarColor(carInfoScript.Current_color_id);
                images[i].UpdateTyre(carInfoScript.Current_tyre_id);
                Game.Logging(i + " Next Car " + carInfoScript.Current_decal_id + " carID " + carInfoScript.Car_id);
                images[i].UpdateDecal(carInfoScript.Current_decal_id);
               currentCar = images[i];

             
            }
            else {


                images[i].gameObject.SetActive(false);
            }
        }


    }
    public void NextCar(BuyingCarInfoScript carInfoScript)
    {
        if (carInfoScript == null)
        {
            return;
        }

        for (int i = 0; i < images.Length; i++)
        {
            if (images[i].carModelID == carInfoScript.Model_id)
            {
                images[i].gameObject.SetActive(true);

                images[i].UpdateCarColor(carInfoScript.Current_color_id);
                images[i].UpdateTyre(carInfoScript.Current_tyre_id);
                
                Game.Logging("NextCar BuyingCarInfo "+carInfoScript.Current_decal_id);
                images[i].UpdateDecal(carInfoScript.Current_decal_id);
                currentCar = images[i];


            }
            else
            {


                images[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Needs an earlier NextCar that matched an image; until then currentCar is null and this call
    /// throws NullReferenceException.
    /// </summary>
    public void UpdateDecal(DecalID decalID)
    {
        Game.Logging("Update Decal " + decalID);
        currentCar.UpdateDecal(decalID);
    }
    public void UpdateTyre(TyreID tyreID)
    {
        currentCar.UpdateTyre(tyreID);
    }
    public void UpdateColor(ColorID colorID)
    {
        currentCar.UpdateCarColor(colorID);
    }




}
