/*
 * Applies the look of the car selected to drive to its 3D model: a body texture for the colour, a
 * decal texture on two renderers, and one active tyre object per wheel. UpdateMyCarVisuals is the
 * entry point and reads MyGarageManager each time it runs.
 */
using UnityEngine;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Messages;
using GameSparks.Core;
using UnityEngine.UI;

public class CarVisualUpgrade : MonoBehaviour
{
    public GameObject[] tyresFrontLeft;
    public GameObject[] tyresFrontRight;
    public GameObject[] tyresBackLeft;
    public GameObject[] tyresBackRight;
    public MeshRenderer[] decalsMaterial;
    public MeshRenderer carMaterial;

    public Texture[] carTextures;
    public Texture[] decalTextures;

    public GameObject decalParent;

    // Use this for initialization
    void Start()
    {

    }

    public void UpdateMyCarVisuals()
    {
        UpdateCarColor(MyGarageManager.instance.CarSelectedToDrive.Current_color_id);
        UpdateDecal(MyGarageManager.instance.CarSelectedToDrive.Current_decal_id);
        UpdateTyre(MyGarageManager.instance.CarSelectedToDrive.Current_tyre_id);
    }

    /// <summary>
    /// The decals are hidden first, so Type0 or an id with no matching branch leaves them hidden.
    /// Type1 through Type6 show the decals and use the decalTextures index one less than the type
    /// number, e.g. Type3 uses index 2.
    /// </summary>
    private void UpdateDecal(DecalID decalID)
    {
        Game.Logging("Decal id " + decalID);
        decalParent.SetActive(false);
        if
            (decalID == DecalID.Type0)
        {
            Game.Logging("There is no decal for this call till yet");
            decalParent.SetActive(false);
        }
        else if (decalID == DecalID.Type1)
        {
            decalParent.SetActive(true);
            decalsMaterial[0].material.mainTexture = decalTextures[0];
            decalsMaterial[1].material.mainTexture = decalTextures[0];
        }
        else if (decalID == DecalID.Type2)
        {
            decalParent.SetActive(true);
            decalsMaterial[0].material.mainTexture = decalTextures[1];
            decalsMaterial[1].material.mainTexture = decalTextures[1];
        }
        else if (decalID == DecalID.Type3)
        {
            decalParent.SetActive(true);
            decalsMaterial[0].material.mainTexture = decalTextures[2];
            decalsMaterial[1].material.mainTexture = decalTextures[2];
        }
        else if (decalID == DecalID.Type4)
        {
            decalParent.SetActive(true);
            decalsMaterial[0].material.mainTexture = decalTextures[3];
            decalsMaterial[1].material.mainTexture = decalTextures[3];
        }
        else if (decalID == DecalID.Type5)
        {
            decalParent.SetActive(true);
            decalsMaterial[0].material.mainTexture = decalTextures[4];
            decalsMaterial[1].material.mainTexture = decalTextures[4];
        }
        else if (decalID == DecalID.Type6)
        {
            decalParent.SetActive(true);
            decalsMaterial[0].material.mainTexture = decalTextures[5];
            decalsMaterial[1].material.mainTexture = decalTextures[5];
        }
    }

    private void UpdateTyre(TyreID tyreID)
    {
        // Each index across the four tyre arrays is one tyre style, and only the index equal to
        // the TyreID is switched on. With four styles and id 2, index 2 shows and 0, 1 and 3 hide.
        // An id past the last index hides them all. The other three arrays need at least as many
        // entries as tyresFrontLeft.
        for (int count = 0; count < tyresFrontLeft.Length; count++)
        {
            if (count == (int)tyreID)
            {
                tyresFrontLeft[count].SetActive(true);
                tyresFrontRight[count].SetActive(true);
                tyresBackLeft[count].SetActive(true);
                tyresBackRight[count].SetActive(true);
            }
            else
            {
                tyresFrontLeft[count].SetActive(false);
                tyresFrontRight[count].SetActive(false);
                tyresBackLeft[count].SetActive(false);
                tyresBackRight[count].SetActive(false);
            }
        }
    }

    private void UpdateCarColor(ColorID colorID)
    {
        // The ColorID value is used as the texture index, so carTextures must be ordered by the
        // enum's values. An out-of-range id throws IndexOutOfRangeException.
        carMaterial.material.mainTexture = carTextures[(int)colorID];
    }
}
