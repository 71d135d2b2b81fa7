/*
 * Clears the host, then builds the objects that the game's scripts look up: the camera, the level
 * info, MainCtrl with its hidden objects and disappear effect, the start page, the aim point, the
 * level-complete and level-choose objects, post-processing and the clock. It also registers three
 * food prefabs and 61 level prefabs with Resources. Objects are only created and wired here. Their
 * scripts' Awake and Start run on the host's next Frame, so every field that an Awake reads has to
 * be set before Build returns.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the main scene as the game's scene holds it and registers the food and
/// level prefabs (levels are blank but for a layer-10 plate to land on).
/// </summary>
public static class MainScene
{
    public static MainCtrl Build()
    {
        // Host.Clear empties the scene, the prefabs and the tweens, so a second Build starts from
        // nothing.
        Host.Clear();
        var cam = new GameObject("Main Camera");
        // GameCameraSet reads this size in its Awake. That gives _H_half = 8 and _W_half = 8 ×
        // 1080 / 1920 = 4.5, so a drag across the full 1080 px screen moves the aim point 9 world
        // units.
        cam.AddComponent<Camera>().orthographicSize = 8f;
        cam.AddComponent<GameCameraSet>();
        new GameObject("LvInfo").AddComponent<LvInfo>();

        var main = new GameObject("MainCtrl").AddComponent<MainCtrl>();
        main.ToHide = new GameObject("ToHide");
        main.chopstickFront = new GameObject("chopstickFront");
        main.chopstickBack = new GameObject("chopstickBack");
        main.disapearVFX = new GameObject("disapearVFX");
        main.disapearVFX.AddComponent<Animator>();
        main.disapearVFX.AddComponent<AudioSource>();

        var page = new GameObject("StartPage").AddComponent<StartPage>();
        page.bg = Child(page.gameObject, "bg").AddComponent<SpriteRenderer>();
        page.lvNum = Child(page.gameObject, "lvNum");
        page.lvNum.AddComponent<TextMeshProUGUI>();
        page.lvTitle = Child(page.gameObject, "lvTitle");
        page.lvTitle.AddComponent<Text>();
        page.btn_hide = Child(page.gameObject, "btn_hide");

        // AimThrow moves this kinematic body sideways, and the held food hangs from it.
        var movePoint = new GameObject("movePoint").AddComponent<Rigidbody>();
        movePoint.isKinematic = true;
        new GameObject("AimThrow").AddComponent<AimThrow>().movePoint = movePoint;
        new GameObject("LvComplete").AddComponent<LvComplete>();
        var choose = new GameObject("LvChoose").AddComponent<LvChoose>();
        // LvChoose.Awake calls SetActive on hintADBtn, so the button must exist before the first
        // Frame.
        choose.hintADBtn = Child(choose.gameObject, "hintADBtn");
        var post = new GameObject("PostProcessing");
        post.AddComponent<Volume>();
        post.AddComponent<PostProcessingCtr>();
        var clock = new GameObject("Clock");
        clock.AddComponent<Text>();
        clock.AddComponent<SetTimeText>().thisCanvas = new GameObject("Canvas").AddComponent<Canvas>();

        foreach (string food in new[] { "Egg", "Sausage", "Toast" })
        {
            Resources.Add("Prefabs/Foods/" + food, Food(food));
        }
        // Registers the paths Prefabs/Lv/Lv1 through Prefabs/Lv/Lv61.
        for (int i = 1; i <= 61; i++)
        {
            var level = new GameObject("Lv" + i);
            var plate = Child(level, "plate");
            // Each plate sits 4 units below its level's root on layer 10, with a 4 × 0.5 × 2
            // collider to land on.
            plate.layer = 10;
            plate.transform.localPosition = new Vector3(0f, -4f, 0f);
            plate.AddComponent<Collider>().size = new Vector3(4f, 0.5f, 2f);
            // Instantiate copies the active flag, so every copy of a level starts inactive until
            // something activates it.
            level.SetActive(false);
            Resources.Add("Prefabs/Lv/Lv" + i, level);
        }
        return main;
    }

    /// <summary>A food: SingleFood with its sound on the root, and a layer-9 base that hangs from a joint.</summary>
    public static GameObject Food(string name)
    {
        // Food is a public method, so a test can make a food on its own as well as through the
        // prefabs registered in Build.
        var food = new GameObject(name);
        food.AddComponent<AudioSource>();
        var single = food.AddComponent<SingleFood>();
        single._base = Child(food, "base");
        single._base.layer = 9;
        // The base starts kinematic; the CharacterJoint added next is what Status reports as held
        // until it is removed.
        single.baseRigi = single._base.AddComponent<Rigidbody>();
        single.baseRigi.isKinematic = true;
        single._base.AddComponent<CharacterJoint>();
        single._base.AddComponent<Collider>().size = new Vector3(1f, 0.5f, 1f);
        single._base.AddComponent<SoundCtr>();
        return food;
    }

    /// <summary>
    /// The stub's parent setter keeps the world position, so a new child made at the origin keeps a
    /// local position of zero.
    /// </summary>
    public static GameObject Child(GameObject parent, string name) => new GameObject(name, parent.transform);
}
