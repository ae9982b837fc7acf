/*
 * Drives a car preview model that spins about its vertical axis while enabled and has public
 * methods that change its look. Decal choice shows or hides a decal parent and puts one texture on
 * two decal renderers. Tyre choice shows one index across four parallel tyre arrays and hides the
 * rest. Colour choice picks a body texture, so the tyre and colour arrays must be ordered to match
 * their enum values.
 */
using UnityEngine;

public class CarImageScript : MonoBehaviour
{
    public GameObject[] tyresFrontLeft;
    public GameObject[] tyresFrontRight;
    public GameObject[] tyresBackLeft;
    public GameObject[] tyresBackRight;
    public MeshRenderer[] decalsMaterial;
    public MeshRenderer carMaterial;

    public Texture[] carTextures;
    public Texture[] decalTextures;

    public ModelID carModelID;
    public GameObject decalParent;

    public bool doRotation = false;
    /// <summary>
    /// Degrees per second, scaled by frame time; at 60 frames per second each frame turns about
    /// 0.17 degrees, so a full turn takes 36 seconds.
    /// </summary>
    private float speed = 10;

    /// <summary>
    /// Rotation restarts each time the object is enabled and stops when it is disabled, turning the
    /// car back to its starting angle.
    /// </summary>
    void OnEnable()
    {
        doRotation = true;
    }

    void OnDisable()
    {
        doRotation = false;
        transform.localEulerAngles = Vector3.zero;
    }

    void Update()
    {
        if (doRotation)
        {
            //rotate at its pivot
            transform.Rotate(Vector3.up * speed * Time.deltaTime);
        }
    }

    public void UpdateDecal(DecalID decalID)
    {
        Game.Logging("Decal id " + decalID);

        // Hiding first means a value matching none of the branches leaves the decals hidden.
        decalParent.SetActive(false);
        if (decalID == DecalID.None)
        {
            Game.Logging("There is no decal for this call till yet");
            decalParent.SetActive(false);
            return;
        }
        else if (decalID == DecalID.Type1)
        {
            decalParent.SetActive(true);
            // Type1 maps to decalTextures[0], and each later type goes one index up, up to Type6
            // at index 5; both decal renderers always get the same texture.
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

    public void UpdateTyre(TyreID tyreID)
    {
        // The front-left length bounds the loop, so the other three arrays need at least as many
        // entries; an id outside that range hides every tyre.
        for (int i = 0; i < tyresFrontLeft.Length; i++)
        {
            if (i == (int)tyreID)
            {
                tyresFrontLeft[i].SetActive(true);
                tyresFrontRight[i].SetActive(true);
                tyresBackLeft[i].SetActive(true);
                tyresBackRight[i].SetActive(true);
            }
            else
            {
                tyresFrontLeft[i].SetActive(false);
                tyresFrontRight[i].SetActive(false);
                tyresBackLeft[i].SetActive(false);
                tyresBackRight[i].SetActive(false);
            }
        }
    }

    public void UpdateCarColor(ColorID colorID)
    {
        // The colour id casts straight to an index: a value of 2 selects carTextures[2].
        carMaterial.material.mainTexture = carTextures[(int)colorID];
    }

}
