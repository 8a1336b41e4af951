/*
 * Builds the game's UI tree under one canvas object, wires each UI behaviour's references and
 * tweens, and lets a host press buttons, drag slots and print what is on screen. Build adds every
 * panel's behaviour first, and then the Build steps fill in the fields that point across panels,
 * so it must finish before the first frame runs their Start methods. Panels begin off screen or
 * scaled to zero. Visible decides what counts as shown by walking up the parents and checking the
 * world position against the screen's half sizes. Click, Drag and Show all use that test, so only
 * what a player could see can be acted on or listed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using uTools;

/// <summary>
/// The engine's part: the objects that the game's scene holds, with their components and the
/// inspector's fields, and the user's clicks and drags played on them. The screen is 1080 x 1920
/// around the origin; panels wait off it until their tweens bring them in.
/// </summary>
public class Scene
{
    /// <summary>
    /// Half the screen's size in world units: Visible accepts an x within ±540 and a y within ±960,
    /// edges included.
    /// </summary>
    const float HalfWidth = 540, HalfHeight = 960;

    /// <summary>
    /// The root that Show walks from; the tile prefab is made outside it and so is never listed.
    /// </summary>
    public GameObject canvas;
    public GamePlayManager gamePlay;
    public StartUI startUI;
    public ConstantUI constantUI;
    public LevelSelectUI2 levelSelectUI;
    public FinishUI finishUI;
    public ShopUI shopUI;
    public StoryUI storyUI;
    public InfoUI infoUI;
    public TipUI tipUI;

    /// <summary>
    /// Every panel's behaviour is added before any Build step, because those steps assign
    /// references between panels, such as startUI.levelSelectUI, that must already exist.
    /// </summary>
    public static Scene Build()
    {
        var s = new Scene();
        s.canvas = new GameObject("Canvas");
        s.canvas.AddComponent<Canvas>();
        Transform root = s.canvas.transform;
        s.gamePlay = Make("Board", root).AddComponent<GamePlayManager>();
        s.startUI = Make("StartUI", root).AddComponent<StartUI>();
        s.constantUI = Make("ConstantUI", root).AddComponent<ConstantUI>();
        s.levelSelectUI = Make("LevelSelectUI", root).AddComponent<LevelSelectUI2>();
        s.finishUI = Make("FinishUI", root).AddComponent<FinishUI>();
        s.shopUI = Make("ShopUI", root).AddComponent<ShopUI>();
        s.storyUI = Make("StoryUI", root).AddComponent<StoryUI>();
        s.infoUI = Make("InfoUI", root).AddComponent<InfoUI>();
        s.tipUI = Make("TipUI", root).AddComponent<TipUI>();
        s.BuildBoard();
        s.BuildTitle();
        s.BuildBar();
        s.BuildLevelSelect();
        s.BuildPanels();
        return s;
    }

    void BuildBoard()
    {
        Transform t = gamePlay.transform;
        gamePlay.finishUI = finishUI;
        // Resources.Load returns null when no file named LevelData is in the Resources folder, and
        // the board then gets no level data.
        gamePlay.levelData = Resources.Load<LevelData>("LevelData");
        DragAndDropCtrl ctrl = Make("DragAndDropCtrl", t).AddComponent<DragAndDropCtrl>();
        foreach (string row in new[] { "Top", "Bottom" })
        {
            // Six slots a row, 150 apart, so x runs -375, -225, -75, 75, 225, 375; the Top row
            // sits at y 400 and the Bottom row at y -100.
            for (int i = 0; i < 6; i++)
            {
                GameObject slot = Make(row + (i + 1), t, -375 + 150 * i, row == "Top" ? 400 : -100);
                slot.AddComponent<Image>();
                Tween<uTweenScale>(slot, 0f);
                // Every board slot shares the one DragAndDropCtrl made above.
                slot.AddComponent<DragAndDrop>().dragDropCtrl = ctrl;
            }
        }
        gamePlay.level_1_Tween = Tutorial("Tutorial1", t, "tutorial 1");
        gamePlay.level_2_Tween = Tutorial("Tutorial2", t, "tutorial 2");

        // The tile prefab, kept off the canvas.
        GameObject tile = new GameObject("Tile");
        // At -800 the x is past HalfWidth, so Visible rejects the prefab even if it is found.
        tile.transform.position = Vector3.one * -800;
        ImageItem item = tile.AddComponent<ImageItem>();
        item.bg = Make("Bg", tile.transform).AddComponent<Image>();
        item.image = Make("Image", tile.transform).AddComponent<Image>();
        gamePlay.insImageItem = tile;
    }

    void BuildTitle()
    {
        Transform t = startUI.transform;
        startUI.gamePlay = gamePlay;
        startUI.levelSelectUI = levelSelectUI;
        startUI.constantUI = constantUI;
        startUI.storyUI = storyUI;
        startUI.infoUI = infoUI;
        startUI.hideLevelBtn = ShownButton("HideLevelBtn", t, 0, 500);
        // An alpha below 1 makes Show add it to the button's line, here as (alpha 0.30).
        startUI.hideLevelBtn.image.color = new Color(1, 1, 1, 0.3f);
        startUI.leftLevelCount = MakeText("LeftLevelCount", startUI.hideLevelBtn.transform, "");
        startUI.tweenRotation = Tween<uTweenRotation>(startUI.hideLevelBtn.gameObject, 0f, 2f);
        startUI.tweenRotation.to = new Vector3(0, 0, 360);
        startUI.playBtn = ShownButton("PlayBtn", t, 0, 200);
        startUI.infoBtn = ShownButton("InfoBtn", t, -300, -200);
        startUI.storyBtn = ShownButton("StoryBtn", t, 0, -200);
        startUI.newStoryAlpha = Tween<uTweenAlpha>(startUI.storyBtn.gameObject, 0f);
        startUI.newStoryAlpha.from = 0.8f;
        startUI.shopBtn = ShownButton("ShopBtn", t, 300, -200);

        Button more = ShownButton("MoreGame", t, 0, -500);
        MoreGameItem moreGame = more.gameObject.AddComponent<MoreGameItem>();
        moreGame.btn = more;
        moreGame.text = MakeText("MoreGameText", more.transform, "");
        moreGame.moreGame = MoreGame.Dice;
    }

    void BuildBar()
    {
        Transform t = constantUI.transform;
        constantUI.shopUI = shopUI;
        constantUI.tipUI = tipUI;
        constantUI.startUI = startUI;
        constantUI.gamePlay = gamePlay;
        // The bar starts at y 1200, above the 960 edge, so its buttons stay off screen until the
        // tween moves it to y 850.
        constantUI.tweenPos = Slide(constantUI.gameObject, new Vector3(0, 1200, 0), new Vector3(0, 850, 0));
        constantUI.levelText = MakeText("LevelText", t, "", -400, 0);
        constantUI.homeBtn = MakeButton("HomeBtn", t, -200, 0);
        constantUI.tipBtn = MakeButton("TipBtn", t, 300, 0);
        // At zero scale the hint button and its count fail Visible until tipTween grows them.
        constantUI.tipBtn.transform.localScale = Vector3.zero;
        constantUI.tipTween = Tween<uTweenScale>(constantUI.tipBtn.gameObject, 0f);
        constantUI.tipCountText = MakeText("TipCountText", constantUI.tipBtn.transform, "");
    }

    void BuildLevelSelect()
    {
        Transform t = levelSelectUI.transform;
        levelSelectUI.startUI = startUI;
        levelSelectUI.constantUI = constantUI;
        levelSelectUI.gamePlay = gamePlay;
        // Shown at from, put away at to; it starts put away but active, so that its Start runs.
        levelSelectUI.tweenPosition = Slide(levelSelectUI.gameObject, Vector3.zero, new Vector3(0, -2000, 0), 1f);
        // Sixty buttons in six columns and ten rows, 150 apart, with rows from y 750 down to y
        // -600. For example, i = 13 gives Level14 in column 1, row 2, at x -225, y 450.
        for (int i = 0; i < 60; i++)
        {
            Button button = MakeButton("Level" + (i + 1), t, -375 + 150 * (i % 6), 750 - 150 * (i / 6));
            // Each level button starts at scale zero, so none is listed or clickable until its
            // scale tween runs.
            button.transform.localScale = Vector3.zero;
            Tween<uTweenScale>(button.gameObject, 0f);
            LevelItem item = button.gameObject.AddComponent<LevelItem>();
            item.btn = button;
            item.levelText = MakeText("Label", button.transform, "");
            item.solvedMark = MakeText("Solved", button.transform, "✓").gameObject;
        }
        levelSelectUI.backBtn = MakeButton("PickerBackBtn", t, 0, -800);
    }

    void BuildPanels()
    {
        finishUI.constantUI = constantUI;
        finishUI.gamePlay = gamePlay;
        // Each panel starts at its from point, 2000 off screen in its own direction, and its
        // tween's to is the origin, where it is on screen.
        finishUI.tweenPos = Slide(finishUI.gameObject, new Vector3(0, 2000, 0), Vector3.zero);
        finishUI.nextBtn = MakeButton("NextBtn", finishUI.transform, 150, 0);
        finishUI.replayBtn = MakeButton("ReplayBtn", finishUI.transform, -150, 0);

        Transform shop = shopUI.transform;
        shopUI.constantUI = constantUI;
        shopUI.tweenPos = Slide(shopUI.gameObject, new Vector3(2000, 0, 0), Vector3.zero);
        // Index i pairs tipCounts[i] with prices[i], and the id is built from the count: tip1,
        // tip5, tip12 and tip30.
        int[] tipCounts = { 1, 5, 12, 30 };
        float[] prices = { 0f, 0.99f, 1.99f, 4.99f };
        var itemTweens = new uTweenScale[4];
        for (int i = 0; i < 4; i++)
        {
            // Items stack 200 apart, from y 300 down to y -300.
            Button button = MakeButton("ShopItem" + (i + 1), shop, 0, 300 - 200 * i);
            ShopItem item = button.gameObject.AddComponent<ShopItem>();
            item.buyBtn = button;
            item.id = "tip" + tipCounts[i];
            item.tipCount = tipCounts[i];
            item.price = prices[i];
            item.tipCountText = MakeText("TipCount", button.transform, "", -100, 0);
            item.priceText = MakeText("Price", button.transform, "", 100, 0);
            item.shopUI = shopUI;
            // Hidden scales each item to zero; ShopUI reaches the items only through these four
            // tweens.
            itemTweens[i] = Hidden(button.gameObject);
        }
        shopUI.shopItem1 = itemTweens[0];
        shopUI.shopItem2 = itemTweens[1];
        shopUI.shopItem3 = itemTweens[2];
        shopUI.shopItem4 = itemTweens[3];
        shopUI.tipSuccess = MakeText("TipSuccess", shop, "", 0, 500);
        shopUI.tipSuccessTweenScale = Hidden(shopUI.tipSuccess.gameObject);
        shopUI.tipFailText = MakeText("TipFail", shop, "", 0, 600);
        shopUI.tipFailTweenScale = Hidden(shopUI.tipFailText.gameObject);
        shopUI.backBtn = MakeButton("ShopBackBtn", shop, 0, -600);

        storyUI.gamePlayManager = gamePlay;
        storyUI.startUI = startUI;
        storyUI.tweenPos = Slide(storyUI.gameObject, new Vector3(-2000, 0, 0), Vector3.zero);
        storyUI.titleText = MakeText("StoryTitle", storyUI.transform, "", 0, 600);
        storyUI.contentText = MakeText("StoryContent", storyUI.transform, "");
        storyUI.backBtn = MakeButton("StoryBackBtn", storyUI.transform, 0, -600);

        infoUI.tweenPos = Slide(infoUI.gameObject, new Vector3(0, -2000, 0), Vector3.zero);
        MakeText("InfoText", infoUI.transform, "info");
        infoUI.backBtn = MakeButton("InfoBackBtn", infoUI.transform, 0, -600);

        // One cell for each bottom slot, named alike; TipUI plays a cell Reverse to show it.
        tipUI.gamePlay = gamePlay;
        // Starts at (2000, 2000), off screen on both axes.
        tipUI.tweenPos = Slide(tipUI.gameObject, new Vector3(2000, 2000, 0), Vector3.zero);
        for (int i = 0; i < 6; i++)
        {
            // Each cell takes the same local x and y as the board's Bottom slots.
            GameObject cell = Make("Bottom" + (i + 1), tipUI.transform, -375 + 150 * i, -100);
            cell.AddComponent<Image>();
            cell.transform.localScale = Vector3.zero;
            uTweenScale tween = Tween<uTweenScale>(cell, 1f);
            tween.from = Vector3.one;
            tween.to = Vector3.zero;
            // These cells get no DragAndDropCtrl, unlike the board's slots.
            cell.AddComponent<DragAndDrop>();
        }
        tipUI.backBtn = MakeButton("TipBackBtn", tipUI.transform, 0, -600);
    }

    /// <summary>
    /// The parent is set before the local position, so x and y are relative to the parent; z is
    /// always 0.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static Text MakeText(string name, Transform parent, string text, float x = 0, float y = 0)
    {
        Text label = Make(name, parent, x, y).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Each button gets an Image, and Describe reads that Image's alpha.
    /// </summary>
    static Button MakeButton(string name, Transform parent, float x, float y)
    {
        GameObject g = Make(name, parent, x, y);
        g.AddComponent<Image>();
        return g.AddComponent<Button>();
    }

    /// <summary>A button with a scale tween, shown at the start.</summary>
    static Button ShownButton(string name, Transform parent, float x, float y)
    {
        Button button = MakeButton(name, parent, x, y);
        // Factor 1 here, where hidden items use 0; the button keeps its scale of one.
        Tween<uTweenScale>(button.gameObject, 1f);
        return button;
    }

    /// <summary>
    /// Every tween in the scene is made here, with the given factor and a duration of 0.3 seconds
    /// unless one is passed.
    /// </summary>
    static T Tween<T>(GameObject g, float factor, float duration = 0.3f) where T : uTweener, new()
    {
        T tween = g.AddComponent<T>();
        tween.factor = factor;
        tween.duration = duration;
        return tween;
    }

    /// <summary>
    /// Zero scale makes Visible fail for the object and for all its children until the tween
    /// changes it.
    /// </summary>
    static uTweenScale Hidden(GameObject g)
    {
        g.transform.localScale = Vector3.zero;
        return Tween<uTweenScale>(g, 0f);
    }

    /// <summary>
    /// Factor 0 places the panel at from, and any other factor places it at to. The level picker
    /// passes 1, so it starts at (0, -2000).
    /// </summary>
    static uTweenPosition Slide(GameObject panel, Vector3 from, Vector3 to, float factor = 0f)
    {
        uTweenPosition tween = Tween<uTweenPosition>(panel, factor);
        tween.from = from;
        tween.to = to;
        panel.transform.localPosition = factor == 0f ? from : to;
        return tween;
    }

    /// <summary>
    /// Tutorial text sits at (0, 150) with alpha 0, so Describe skips it until its alpha tween
    /// raises the alpha.
    /// </summary>
    static uTweenAlpha Tutorial(string name, Transform parent, string text)
    {
        Text label = MakeText(name, parent, text, 0, 150);
        label.color = new Color(1, 1, 1, 0);
        return Tween<uTweenAlpha>(label.gameObject, 0f);
    }

    /// <summary>Active, not scaled to zero and on the screen.</summary>
    static bool Visible(Transform t)
    {
        // Each ancestor up to the root is checked, so an inactive or zero-scaled panel hides all
        // of its children.
        for (Transform p = t; p != null; p = p.parent)
        {
            if (!p.gameObject.activeSelf || p.localScale.x == 0 || p.localScale.y == 0)
            {
                return false;
            }
        }
        // Only the object's own world position is tested. For example, a child at local x 300
        // under a panel at (2000, 0) has world x 2300 and fails.
        return Math.Abs(t.position.x) <= HalfWidth && Math.Abs(t.position.y) <= HalfHeight;
    }

    public bool Click(string name)
    {
        // Find searches by object name; an object without a Button counts as missing.
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        if (button == null || !Visible(button.transform))
        {
            Console.WriteLine("no button " + name + " on the screen");
            return false;
        }
        // An exception thrown by a listener is logged, and the click still returns true.
        try
        {
            button.onClick.Invoke();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
        return true;
    }

    /// <summary>
    /// A drag in the event system's order: pointer down on from, begin drag, pointer enter on to,
    /// drag, pointer up, end drag. With no target it lets go over no slot.
    /// </summary>
    public bool Drag(string from, string to)
    {
        // A missing or off-screen source fails before any event is sent; SlotOnScreen has already
        // printed why.
        DragAndDrop source = SlotOnScreen(from);
        DragAndDrop target = to == null ? null : SlotOnScreen(to);
        // A target that was named but is not on screen also cancels the drag, instead of dropping
        // over nothing.
        if (source == null || (to != null && target == null))
        {
            return false;
        }
        // One event object is reused: it first points at the source and its position, then at the
        // target.
        var data = new PointerEventData { pointerEnter = source.gameObject, position = source.transform.position };
        source.OnPointerDown(data);
        source.OnBeginDrag(data);
        data.pointerEnter = target?.gameObject;
        // With no target the pointer ends at (0, 150), between the Top row at y 400 and the Bottom
        // row at y -100, so it lies over no slot.
        data.position = target != null ? (Vector2)target.transform.position : new Vector2(0, 150);
        target?.OnPointerEnter(data);
        source.OnDrag(data);
        source.OnPointerUp(data);
        source.OnEndDrag(data);
        return true;
    }

    DragAndDrop SlotOnScreen(string name)
    {
        // Only slots listed in gamePlay.dragAndDropDic under this name can be dragged, and only
        // while they are visible.
        if (gamePlay.dragAndDropDic.TryGetValue(name, out DragAndDrop slot) && Visible(slot.transform))
        {
            return slot;
        }
        Console.WriteLine("no slot " + name + " on the screen");
        return null;
    }

    /// <summary>The visible buttons by name with their labels, the other visible labels, and each visible slot with its tile.</summary>
    public string Show()
    {
        var lines = new List<string>();
        // Lines come out depth first, in child order, starting from the canvas.
        Describe(canvas.transform, lines);
        return string.Join(Environment.NewLine, lines);
    }

    void Describe(Transform t, List<string> lines)
    {
        bool visible = Visible(t);
        Button button = t.GetComponent<Button>();
        DragAndDrop slot = t.GetComponent<DragAndDrop>();
        Text text = t.GetComponent<Text>();
        // A visible button gives one line and its children are not walked, so its labels appear
        // only on that line.
        if (visible && button != null)
        {
            string line = "button " + t.name;
            foreach (Text label in t.GetComponentsInChildren<Text>())
            {
                // Hidden or empty labels add nothing; each shown label is quoted after the name.
                line += Visible(label.transform) && label.text != "" ? " \"" + label.text + "\"" : "";
            }
            float alpha = button.image.color.a;
            lines.Add(alpha < 1 ? line + string.Format(CultureInfo.InvariantCulture, " (alpha {0:F2})", alpha) : line);
            return;
        }
        if (visible && slot != null)
        {
            ImageItem tile = slot.GetCurImageItem();
            // A visible slot also ends the walk of its branch; the tile's background colour is
            // written as #RRGGBB.
            string line = "slot " + t.name + ": " + (tile == null ? "empty" : "tile " + tile.imageId + " " + Hex(tile.bg.color));
            if (tile != null && tile.image.sprite != null)
            {
                line += " image " + tile.image.sprite.name + " " + Hex(tile.image.color);
            }
            // The slot's own Image sprite, if it has one, is listed as its hint.
            Sprite hint = slot.GetComponent<Image>().sprite;
            lines.Add(hint == null ? line : line + ", hint " + hint.name);
            return;
        }
        // Labels need text and an alpha above 0, so tutorial labels at alpha 0 stay out.
        if (visible && text != null && text.text != "" && text.color.a > 0)
        {
            // Line breaks become a slash with spaces, keeping each label on one line.
            lines.Add("label " + text.text.Replace("\n", " / "));
        }
        // Other nodes are walked whether or not they are visible themselves, and each child is
        // tested on its own.
        for (int i = 0; i < t.childCount; i++)
        {
            Describe(t.GetChild(i), lines);
        }
    }

    static string Hex(Color c)
    {
        // Each channel is scaled to 0..255 and truncated, so 0.5 gives 127, written 7F; alpha is
        // left out.
        return string.Format("#{0:X2}{1:X2}{2:X2}", (int)(c.r * 255), (int)(c.g * 255), (int)(c.b * 255));
    }
}
