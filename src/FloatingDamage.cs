using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The floating text that HpController pools. ShowMe shows it and hides it again before the 5 s
/// after which HpController destroys its text, so the pool can reuse it.
/// </summary>
public class FloatingDamage : MonoBehaviour {

    public Text TextDamage;

    public void ShowMe()
    {
        gameObject.SetActive(true);

        Invoke("HideMe", 2f);
    }

    void HideMe()
    {
        gameObject.SetActive(false);
    }
}
