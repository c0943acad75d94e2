// The example host's scene: scenes are not written here, so this builds in code the objects,
// components and field values that the engine would load from the app's scene, binds the buttons
// as the scene would, and puts the prefabs, the VideosLocations asset and blank theme sprites
// into Resources.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Everything is built in code and wired by direct field assignment, with Make and its helpers
/// creating every object.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Ask appends entries 1 and 4 to every question, and the whole array goes to the quiz pool.
    /// </summary>
    public static readonly string[] StaticAnswers = { "Yes", "I don't know", "No", "Maybe", "Skip" };

    /// <summary>
    /// The order matters: the data path is set first, assets exist before any component runs, and
    /// the root stays inactive until the end.
    /// </summary>
    public static void Build(bool admin, string serverURL, string dataPath)
    {
        // Without --data, persistentDataPath keeps its default.
        if (dataPath != null)
            Application.persistentDataPath = dataPath;
        Engine.Reset();
        // The prefabs and sprites must be in Resources before anything in the scene can load them.
        AddAssets();

        var root = Make("Canvas", null).transform;
        // Components added under an inactive root get Awake only when the root turns active at the
        // end of Build, so AppController.Awake copies signedInUser only after it has been assigned
        // here.
        root.gameObject.SetActive(false);
        Make("EventSystem", root, typeof(EventSystem), typeof(UITabNavigator));

        // The four components share one object, so a SendMessage sent to app reaches every one of
        // them.
        var app = Make("AppController", root, typeof(AppController), typeof(AppControllerNetwork), typeof(UserGameData), typeof(GameConfig));
        var ctrl = app.GetComponent<AppController>();
        // The --admin flag selects both the identity (admin1 or user1) and the administrator flag.
        ctrl.signedInUser = new Users.User { id = admin ? "admin1" : "user1", name = admin ? "Admin" : "Trainee", IsAdministrator = admin };
        var net = app.GetComponent<AppControllerNetwork>();
        net.serverURL = serverURL;
        // A single course, so AppControllerNetwork.coursesID reads "C1".
        net.courcesIds = new List<string> { "C1" };
        var data = app.GetComponent<UserGameData>();
        // Ask adds two static answers to each question, giving five answers to match the five
        // option buttons; the first question's correct index 0 is "Hello".
        data.questions = new List<Question> {
            Ask("SGY:Signs/hello", 0, "Hello", "Thanks", "Greeting sign"),
            Ask("SGN:Signs/thanks", 1, "Hello", "Thanks", "Goodbye"),
            Ask("SGN:Signs/goodbye", 2, "Hello", "Thanks", "Goodbye") };
        // One category with three clips: resource paths Signs/hello, Signs/thanks and
        // Signs/goodbye, captioned "Sign: hello" and so on.
        var greetings = new VideosLocations.VideosSubject { category = "Greetings" };
        foreach (var sign in new[] { "hello", "thanks", "goodbye" })
            greetings.videos.Add(new VideosLocations.VideoContact { resourcePath = "Signs/" + sign, text = "Sign: " + sign });
        data.videos.Add(greetings);

        var menu = Make("MainMenu", root);
        ctrl.mainMenu = menu;
        // The link names a sprite logo under Menu; AddAssets registers such a sprite under both
        // GUI/Menu and Dark/Menu.
        Make("Logo", menu.transform, typeof(Image), typeof(ImageTheme)).GetComponent<ImageTheme>().sprite = new SpriteLink { name = "logo", path = "Menu" };
        // Of the three sprites linked here, AddAssets registers pressed for both themes but
        // highlighted and disabled only under GUI.
        var themed = Btn("PreTest", menu, "Pre-training test", () => ctrl.StartTest(0)).gameObject.AddComponent<SelectableTheme>().spriteState;
        themed.highlightedSprite = new SpriteLink { name = "highlighted", path = "Buttons" };
        themed.pressedSprite = new SpriteLink { name = "pressed", path = "Buttons" };
        themed.disabledSprite = new SpriteLink { name = "disabled", path = "Buttons" };
        Btn("PostTest", menu, "Post-training test", () => ctrl.StartTest(1));
        Btn("Reports", menu, "Reports", ctrl.ShowReports);
        Btn("Guidelines", menu, "Guidelines", ctrl.ShowGuidelines);
        // ShowPlayfabReports is private on AppController, so it is reached by message name.
        Btn("AdminReports", menu, "Admin reports", () => app.SendMessage("ShowPlayfabReports"));
        var adminGo = Make("AdminHandler", root, typeof(AdminHandler));
        // The hidden admin button has an empty caption, so Show never lists it; it can still be
        // pressed with "click AdminSpot".
        Btn("AdminSpot", menu, "", () => adminGo.SendMessage("OnAdminHash"));

        var quiz = Make("QuizManager", root, typeof(QuizManagerGUI)).GetComponent<QuizManagerGUI>();
        quiz.quizPanel = Make("QuizPanel", root);
        quiz.weaponPartsPanel = Make("WeaponParts", quiz.quizPanel.transform);
        quiz.contentStatePanel = Make("StatusPanel", root);
        quiz.contentStatus = Label("Status", quiz.contentStatePanel);
        quiz.contentStatePanel2 = Make("StatusPanel2", root);
        quiz.contentStatus2 = Label("Status2", quiz.contentStatePanel2);
        quiz.contentSlider = Make("Slider", quiz.contentStatePanel2.transform, typeof(Slider)).GetComponent<Slider>();
        // The slider and both status panels start hidden.
        quiz.contentSlider.gameObject.SetActive(false);
        quiz.contentStatePanel.SetActive(false);
        quiz.contentStatePanel2.SetActive(false);

        var timer = Make("Timer", quiz.quizPanel.transform, typeof(TimerHUD)).GetComponent<TimerHUD>();
        // Fill runs first so that durationLabel exists before its format string is set.
        Fill(timer, timer.gameObject);
        timer.durationLabel.text = "{0}";
        timer.minuteString = "2 min";
        timer.secondString = "sec";
        timer.duration = 120;
        timer.startColor = Color.white;
        timer.endColor = Color.red;
        // RoundTimerBarGUI is not one of the types Fill creates, so it is made and filled by hand.
        timer.slider = Make("RoundBar", timer.transform, typeof(RoundTimerBarGUI)).GetComponent<RoundTimerBarGUI>();
        Fill(timer.slider, timer.slider.gameObject);
        timer.slider.tickAnchor = Make("Tick", timer.slider.transform).transform;
        // When the countdown ends, the quiz is told that time is up.
        timer.OnTimeFinished.AddListener(quiz.OnTimesUp);

        var pool = Make("SignsQuisPool", root, typeof(SignsQuisPool)).GetComponent<SignsQuisPool>();
        pool.staticAnswers = StaticAnswers;
        // Option buttons have blank captions and no listeners, so Show lists none of them until
        // the quiz fills them in.
        var template = Make("QuestionTemplate", quiz.quizPanel.transform, typeof(QuizTemplateText)).GetComponent<QuizTemplateText>();
        template.questionNumberLabel = Label("QuestionNumber", template.gameObject);
        template.questionLabel = Label("QuestionText", template.gameObject);
        template.optionsRoot = Make("Options", template.transform).transform;
        // Five slots, one per answer that Ask produces (three own answers plus two static ones).
        template.Options = new Button[5];
        for (int i = 0; i < template.Options.Length; i++)
            template.Options[i] = Btn("Option" + i, template.optionsRoot.gameObject, "", null);
        pool.template = template;
        // The template is hidden so that only copies made by the pool appear.
        template.gameObject.SetActive(false);

        var reports = Make("ReportManager", root, typeof(ReportManager), typeof(ReportGUI)).GetComponent<ReportGUI>();
        reports.ReportCard = Make("ReportCard", root);
        // ReportGUI's missing Text, Image and Button fields become children of ReportCard, not of
        // the manager object.
        Fill(reports, reports.ReportCard);
        reports.Table = Make("Table", reports.ReportCard.transform).transform;

        var guides = Make("Guidelines", root, typeof(Guidelines)).GetComponent<Guidelines>();
        // Two guide sets: C1 with three slides and C2 with one; each slide carries the label
        // "Guideline SlideN".
        guides.guidesInfo = new[] {
            new Guidelines.GuideInfo { courceIs = "C1", slides = new[] { Slide(guides, "Slide1"), Slide(guides, "Slide2"), Slide(guides, "Slide3") } },
            new Guidelines.GuideInfo { courceIs = "C2", slides = new[] { Slide(guides, "Slide4") } } };
        guides.indexLabel = Label("GuideIndex", guides.gameObject);
        guides.nextButton = Btn("Next", guides.gameObject, "Next", () => guides.SendMessage("NextInfo")).gameObject;
        guides.prevButton = Btn("Prev", guides.gameObject, "Prev", () => guides.SendMessage("PrevInfo")).gameObject;
        Btn("GuidesBack", guides.gameObject, "Back", () => app.SendMessage("OnGuidesBack"));
        ctrl.guidelines = guides.gameObject;
        guides.gameObject.SetActive(false);

        var handler = adminGo.GetComponent<AdminHandler>();
        handler.hashPanel = Make("HashPanel", root);
        // Hash is an InputField subclass, so "type Hash ..." writes its text directly.
        handler.hash = Make("Hash", handler.hashPanel.transform, typeof(InputTextField)).GetComponent<InputTextField>();
        handler.macAddress = Label("MacAddress", handler.hashPanel);
        Btn("OK", handler.hashPanel, "OK", () => adminGo.SendMessage("OnAdminHashOk"));
        Btn("Cancel", handler.hashPanel, "Cancel", () => adminGo.SendMessage("OnAdminHashCancel"));
        handler.hashPanel.SetActive(false);

        var playFab = Make("PlayFabManager", root, typeof(PlayFabManager)).GetComponent<PlayFabManager>();
        playFab.panel = Make("AdminPanel", root);
        playFab.table = Make("AdminTable", playFab.panel.transform).transform;
        // AdminBack returns to the menu through AppController.OnMenu, which also resets reports,
        // the quiz and this panel.
        Btn("AdminBack", playFab.panel, "Back", () => app.SendMessage("OnMenu"));
        playFab.panel.SetActive(false);

        ctrl.userPanel = Make("UserPanel", root);
        // These two fields are the ones AppController.OnUserEdit fills in.
        ctrl.userId = Make("UserId", ctrl.userPanel.transform, typeof(InputField)).GetComponent<InputField>();
        ctrl.userName = Make("UserName", ctrl.userPanel.transform, typeof(InputField)).GetComponent<InputField>();
        ctrl.userPanel.SetActive(false);

        Make("QuizDownloader", root, typeof(GoogleQuizDowloader)).GetComponent<GoogleQuizDowloader>().quizKey = "signs-quiz";
        BuildDemos(Make("Demos", root));
        // Activating the root runs the deferred Awake and OnEnable calls; Start follows on the
        // first tick, which Program runs before its first Show.
        root.gameObject.SetActive(true);
    }

    // The scene's stand-alone components, each with a button that shows, hides or starts it.
    static void BuildDemos(GameObject demos)
    {
        var hud = Make("HUD", demos.transform, typeof(ActiveHUDController)).GetComponent<ActiveHUDController>();
        Label("HUDText", hud.gameObject, "HUD");
        // Each toggle flips Visible on the HUD it controls.
        Btn("ToggleHUD", demos, "HUD", () => hud.Visible = !hud.Visible);

        var animHud = Make("AnimHUD", demos.transform, typeof(Animation), typeof(AnimatedActiveHUDController)).GetComponent<AnimatedActiveHUDController>();
        // A one-second clip named Show, the name that showAnimation refers to.
        animHud.GetComponent<Animation>().AddClip("Show", 1f);
        animHud.showAnimation = "Show";
        Btn("ToggleAnimHUD", demos, "Animated HUD", () => animHud.Visible = !animHud.Visible);

        var panel = Make("AnimatedPanel", demos.transform, typeof(AnimatedPanel)).GetComponent<AnimatedPanel>();
        panel.children = new[] { Rect("PanelChild1", panel.gameObject), Rect("PanelChild2", panel.gameObject) };
        panel.BeforeAnimation.AddListener(() => Debug.Log("AnimatedPanel: before animation"));
        panel.AfterAnimation.AddListener(() => Debug.Log("AnimatedPanel: after animation"));
        // The panel starts inactive; its toggle flips activeSelf, which fires the Before and After
        // logs.
        panel.gameObject.SetActive(false);
        Btn("ToggleAnimatedPanel", demos, "Animated panel", () => panel.gameObject.SetActive(!panel.gameObject.activeSelf));

        var panelHud = Make("PanelHUD", demos.transform, typeof(AnimatedPanelHUD)).GetComponent<AnimatedPanelHUD>();
        panelHud.children.Add(Rect("HUDChild1", panelHud.gameObject));
        panelHud.BeforeShow.AddListener(() => Debug.Log("PanelHUD: before show"));
        panelHud.AfterShow.AddListener(() => Debug.Log("PanelHUD: after show"));
        Btn("TogglePanelHUD", demos, "Panel HUD", () => panelHud.Visible = !panelHud.Visible);
        // The name is computed from the current child count before the call, so with HUDChild1 in
        // place the first press creates HUDChild2 under the HUD.
        Btn("AddChild", demos, "Add child", () => panelHud.AddChild(Rect("HUDChild" + (panelHud.children.Count + 1), panelHud.gameObject)));

        var activeText = Make("ActiveText", demos.transform, typeof(CanvasGroup), typeof(ActiveText)).GetComponent<ActiveText>();
        // ActiveText keeps its label in a non-public field, so it is set through reflection; "type
        // ActiveText ..." reaches it through TextStr.
        typeof(ActiveText).GetField("text", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(activeText, Label("ActiveTextLabel", activeText.gameObject));
        activeText.arrowTrans = Rect("Arrow", activeText.gameObject);
        activeText.rectTransform.sizeDelta = new Vector2(400, 100);
        activeText.visibleDuration = 5;

        var timer = Make("TimerGUI", demos.transform, typeof(TimerGUI)).GetComponent<TimerGUI>();
        Fill(timer, timer.gameObject);
        timer.duration = 10;
        timer.endColor = Color.red;
        timer.OnTimeFinished.AddListener(() => Debug.Log("TimerGUI: time finished"));
        timer.gameObject.SetActive(false);
        Btn("ToggleTimerGUI", demos, "Timer", () => timer.gameObject.SetActive(!timer.gameObject.activeSelf));

        // Five children, Item1 to Item5, under a hidden object with its layout turned off; the
        // toggle activates them.
        var shuffled = Make("Shuffled", demos.transform, typeof(VerticalLayoutGroup), typeof(ChildrenRandom));
        for (int i = 1; i <= 5; i++)
            Make("Item" + i, shuffled.transform);
        shuffled.GetComponent<VerticalLayoutGroup>().enabled = false;
        shuffled.SetActive(false);
        Btn("ToggleShuffled", demos, "Shuffle", () => shuffled.SetActive(!shuffled.activeSelf));

        // Two plain input fields for "type" to target by name.
        Make("Field1", demos.transform, typeof(InputField));
        Make("Field2", demos.transform, typeof(InputField));

        var wheel = Make("Wheel", demos.transform, typeof(Rigidbody), typeof(ExampleWheelController)).GetComponent<ExampleWheelController>();
        wheel.acceleration = 20;
        // The material's _MotionAmount value is what "inspect MotionVectors" shows for the wheel.
        wheel.motionVectorRenderer = Make("MotionVectors", wheel.transform, typeof(Renderer)).GetComponent<Renderer>();
        wheel.motionVectorRenderer.material = new Material(new Shader("Hidden/MotionVectors"));
        new Shader("Hidden/Post FX/Uber Shader");

        var video = Make("Video", demos.transform, typeof(VideoPlayer)).GetComponent<VideoPlayer>();
        video.targetTexture = new RenderTexture(2, 2, 0) { name = "VideoFrame" };
        // A red first pixel, so inspecting the video shows VideoFrame followed by that colour.
        video.targetTexture.SetPixel(0, 0, Color.red);
        var censor = Make("Censor", demos.transform, typeof(VideoCensor)).GetComponent<VideoCensor>();
        censor.videoPlayer = video;
        censor.renderTextures = new[] { new RenderTexture(2, 2, 0) { name = "Censored1" }, new RenderTexture(2, 2, 0) { name = "Censored2" } };
        // The censor starts inactive and is switched on with its toggle.
        censor.gameObject.SetActive(false);
        Btn("ToggleCensor", demos, "Censor", () => censor.gameObject.SetActive(!censor.gameObject.activeSelf));

        var target = Rect("TweenTarget", demos).gameObject;
        // Each tween runs for one second toward its own target on the same rect.
        Btn("TweenPosition", demos, "Tween position", () => TweenPosition.Begin(target, 1f, new Vector3(100, 50, 0)));
        Btn("TweenLocalPosition", demos, "Tween local position", () => TweenLocalPosition.Begin(target, 1f, new Vector3(-100, -50, 0)));
        Btn("TweenAnchoredPosition", demos, "Tween anchored position", () => TweenAnchoredPosition.Begin(target, 1f, new Vector2(200, 100)));
        Btn("TweenRotation", demos, "Tween rotation", () => TweenRotation.Begin(target, 1f, Quaternion.Euler(0, 0, 90)));

        var user = Make("UserRow", demos.transform, typeof(PlayFabUser)).GetComponent<PlayFabUser>();
        Fill(user, user.gameObject);
    }

    static void AddAssets()
    {
        // Prefabs live under an inactive root, so they never appear in Host's active walk and
        // their components never wake.
        var prefabs = Make("Prefabs", null);
        prefabs.SetActive(false);
        // These names match the strings that PlayFabManager passes to Resources.Load.
        AddPrefab<ReportOverviewItem>("Item - ReportOverview", prefabs);
        AddPrefab<ReportItem>("Item - Report", prefabs);
        AddPrefab<PlayFabReportOverviewItem>("Item - PlayFabReportOverview", prefabs);
        AddPrefab<PlayFabUserDataItem>("Item - PlayFabUserData", prefabs);
        var locations = ScriptableObject.CreateInstance<VideosLocations>();
        locations.name = "VideosLocations";
        Resources.Add("VideosLocations", locations);
        // Both themes get a logo and a pressed sprite.
        foreach (var theme in new[] { "GUI", "Dark" })
        {
            Resources.Add(theme + "/Menu", BlankSprite("logo"));
            Resources.Add(theme + "/Buttons", BlankSprite("pressed"));
        }
        // GUI/Buttons is registered three times, with the sprites told apart by name.
        Resources.Add("GUI/Buttons", BlankSprite("highlighted"));
        Resources.Add("GUI/Buttons", BlankSprite("disabled"));
    }

    static void AddPrefab<T>(string name, GameObject holder) where T : Component
    {
        var prefab = Make(name, holder.transform, typeof(T));
        Fill(prefab.GetComponent<T>(), prefab);
        Resources.Add(name, prefab);
    }

    // Missing art: a blank placeholder sprite.
    static Sprite BlankSprite(string name)
    {
        // A 1×1 texture at 100 pixels per unit with a centred pivot.
        var sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 100f);
        sprite.name = name;
        return sprite;
    }

    // Gives each Text, Image, Button and Sprite field that the scene leaves empty a child (or a
    // placeholder sprite) named after the field.
    static void Fill(Component component, GameObject parent)
    {
        // Only fields that are still null are filled, so values set earlier are kept; fields of
        // other types are left untouched.
        foreach (var field in component.GetType().GetFields())
        {
            if (field.GetValue(component) != null)
                continue;
            if (field.FieldType == typeof(Text))
                field.SetValue(component, Label(field.Name, parent));
            else if (field.FieldType == typeof(Image))
                field.SetValue(component, Make(field.Name, parent.transform, typeof(Image)).GetComponent<Image>());
            else if (field.FieldType == typeof(Button))
                field.SetValue(component, Btn(field.Name, parent, field.Name, null));
            else if (field.FieldType == typeof(Sprite))
                field.SetValue(component, BlankSprite(field.Name));
        }
    }

    static Question Ask(string text, int correct, params string[] answers)
    {
        var question = new Question { text = text, correctAnswer = correct };
        question.answers.AddRange(answers);
        // Appended after the own answers, so the correct index (0 to 2) stays valid; each question
        // ends up with five answers.
        question.answers.Add(StaticAnswers[1]);
        question.answers.Add(StaticAnswers[4]);
        return question;
    }

    static GameObject Slide(Guidelines guides, string name)
    {
        var slide = Make(name, guides.transform);
        Label(name + "Text", slide, "Guideline " + name);
        return slide;
    }

    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        // Every object gets a RectTransform; a null parent makes it a root.
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null)
            go.transform.parent = parent;
        foreach (var type in components)
            if (go.GetComponent(type) == null)
                go.AddComponent(type);
        return go;
    }

    static RectTransform Rect(string name, GameObject parent)
    {
        return Make(name, parent.transform).GetComponent<RectTransform>();
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Make(name, parent.transform, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Btn(string name, GameObject parent, string caption, UnityAction onClick)
    {
        var button = Make(name, parent.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        // The caption lives on a child named Label, which is why Show's paths for buttons end in
        // "/Label".
        Label("Label", button.gameObject, caption);
        // A null action leaves the button without a handler, as with the quiz options.
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }
}
