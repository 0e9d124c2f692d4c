/*
 * A shop button that, while unlocked and affordable, applies its upgrade to DataHolder, deducts
 * price and hides itself. A locked button shows lockImg until its prerequisite object becomes
 * inactive, as a bought prerequisite button does, and then shows icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeButton : MonoBehaviour
{
    public DataHolder DataHolder;
    public float price;
    public string valueToChange;
    public float percentChange;
    public GameObject prerequisite;
    public bool locked;
    public Image renderer;
    public Sprite lockImg;
    public Sprite icon;

    void Start()
    {
        if (locked)
        {
            Lock();
        }
    }
    public void click()
    {
        if (!locked && DataHolder.GetMoney() >= price)
        {
            DataHolder.SetValue(valueToChange, percentChange);
            DataHolder.ChangeMoney(-price);
            gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        if (locked && !prerequisite.active)
        {
            locked = false;
            Unlock();
        }
    }

    public void Lock()
    {
        renderer.sprite = lockImg;
    }
    public void Unlock()
    {
        renderer.sprite = icon;
    }
}
