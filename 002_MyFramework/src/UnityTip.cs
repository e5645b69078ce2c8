/*
 * Singleton tip panel: Awake stores the instance and hides the object, and ShowUnityTip
 * reactivates it and sets the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnityTip : MonoBehaviour
{
    public Text text;
    public static UnityTip instance;
    private float timer = 0;
    public void Awake() {
        instance = this;
        this.gameObject.SetActive(false);
    }
    public void ShowUnityTip(string msg)
    {
        this.gameObject.SetActive(true);
        this.text.text = msg;
    }
    void Update()
    {
    }
}
