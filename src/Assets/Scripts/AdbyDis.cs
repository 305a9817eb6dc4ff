/*
 * Makes the attached Button request an image ad through SDKManager each time it is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdbyDis : MonoBehaviour
{
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(()=>
        {
            SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 1002, "");
        });
    }

}
