/*
 * Shows the DataHolder's money as "$" plus the amount. The text refreshes every frame and after
 * each ChangeMoney, which passes the change on to DataHolder.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyManager : MonoBehaviour
{
    public Text text;
    public float money;
    public DataHolder dataManager;
    public void ChangeMoney(float amount)
    {
        dataManager.ChangeMoney(amount);
        money = dataManager.GetMoney();
        text.text = "$" + money.ToString();
    }
    private void Update()
    {
        money = dataManager.GetMoney();
        text.text = "$" + money.ToString();
    }
}
