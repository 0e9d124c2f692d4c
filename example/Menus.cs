// Scenes 0 to 2, built in code as their scene files hold them.
using UnityEngine;
using UnityEngine.UI;

public static class Menus
{
    /// <summary>
    /// SetParent keeps the world position, but the next line then overwrites localPosition, so x
    /// and y end up relative to the parent and z is 0.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.SetParent(parent);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    public static Image Picture(GameObject g, Color color, Sprite sprite = null)
    {
        var image = g.AddComponent<Image>();
        image.color = color;
        image.sprite = sprite;
        return image;
    }

    public static void MainMenu()
    {
        // Children are appended in creation order, so the canvas lists Credits, then BackPanel,
        // then Main, with Main last.
        var canvas = Obj("Canvas").transform;
        var credits = Obj("Credits", canvas);
        var back = Obj("BackPanel", canvas);
        var main = Obj("Main", canvas);
        Picture(back, new Color(0, 0, 0, 0.5f));
        // Both panels get one shared color, and each gets a MenuButton that points at the back
        // panel's transform.
        foreach (var panel in new[] { main, credits })
        {
            Picture(panel, new Color(0.2f, 0.3f, 0.6f));
            panel.AddComponent<MenuButton>().backPannel = back.transform;
        }
    }

    public static void LevelSelect()
    {
        var canvas = Obj("Canvas").transform;
        for (int level = 1; level <= 2; level++)
        {
            // x = level * 2 - 3 places Level1 at -1 and Level2 at 1.
            var g = Obj("Level" + level, canvas, level * 2 - 3);
            var button = g.AddComponent<LevelButton>();
            button.level = level;
            button.image = Picture(g, new Color(1, 1, 1));
            button.locked = new Color(0.4f, 0.4f, 0.4f);
            button.unlocked = new Color(0.2f, 0.8f, 0.2f);
        }
    }

    /// <summary>
    /// The DataHolder tag lets FindGameObjectWithTag find this object.
    /// </summary>
    public static DataHolder Data() => Obj("DataHolder", tag: "DataHolder").AddComponent<DataHolder>();

    public static MoneyManager Money(Transform canvas, DataHolder data)
    {
        var g = Obj("Money", canvas, -6, 4, "MoneyManager");
        var money = g.AddComponent<MoneyManager>();
        money.text = g.AddComponent<Text>();
        money.dataManager = data;
        return money;
    }

    public static void Upgrades()
    {
        var data = Data();
        var canvas = Obj("Canvas").transform;
        Money(canvas, data);
        // Every button shares this one lock sprite, while each button gets its own icon sprite
        // named after it.
        var lockImg = new Sprite("Lock");
        GameObject Button(string name, string value, float price, float x, GameObject prerequisite = null)
        {
            var g = Obj(name, canvas, x);
            var button = g.AddComponent<UpgradeButton>();
            button.DataHolder = data;
            button.price = price;
            button.valueToChange = value;
            button.percentChange = 20;
            button.prerequisite = prerequisite;
            // A button starts locked exactly when it has a prerequisite, so only Damage2 starts
            // locked, behind Damage.
            button.locked = prerequisite != null;
            button.renderer = Picture(g, new Color(1, 1, 1), new Sprite(name + "Icon"));
            button.lockImg = lockImg;
            // icon keeps the button's own sprite, read back from the Image that Picture has just
            // set.
            button.icon = button.renderer.sprite;
            return g;
        }
        // The four buttons sit 2 apart at x -3, -1, 1 and 3, and each has percentChange 20.
        var damage = Button("Damage", "damage", 10, -3);
        Button("FlySpeed", "flySpeed", 15, -1);
        Button("TurnSpeed", "turnSpeed", 15, 1);
        Button("Damage2", "damage", 20, 3, damage);
    }
}
