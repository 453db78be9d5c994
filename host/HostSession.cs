using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// One run of the game: loads the first scene, runs the player loop and turns commands into input.
/// </summary>
public class HostSession
{
    /// <summary>
    /// Every frame advances game time by this fixed step, whatever the wall clock does. Sixty
    /// frames make one second of game time.
    /// </summary>
    public const float FrameTime = 1f / 60f;

    /// <summary>
    /// The default seed differs between runs. Setting it gives the same UnityEngine.Random draws on
    /// every run.
    /// </summary>
    public int Seed = Environment.TickCount;
    public string DataPath = Directory.GetCurrentDirectory();
    public string Server;
    public bool Realtime;

    public void Start()
    {
        Engine.Reset();
        Directory.CreateDirectory(DataPath);
        // Set before any scene loads, so components that read the data path while loading see
        // DataPath.
        Application.persistentDataPath = DataPath;
        // Seeded before the first scene is built, so draws made during loading already follow
        // Seed.
        UnityEngine.Random.InitState(Seed);
        Photon.Pun.PhotonNetwork.CurrentRoom = null;
        Photon.Pun.PhotonNetwork.Transport = Server == null ? null : new Photon.Pun.PhotonClient(Server);
        // Both builders are registered before the load, since the loading scene goes on to load
        // MainScene by name.
        SceneManager.builders["LoadingScene"] = Scenes.LoadingScene;
        SceneManager.builders["MainScene"] = Scenes.MainScene;
        SceneManager.LoadScene("LoadingScene");
        // Runs the loading scene until it has loaded the main scene and unloaded itself.
        while (SceneManager.GetSceneByName("LoadingScene") != null) Frame();
    }

    /// <summary>Runs one command; false after quit.</summary>
    public bool Execute(string line)
    {
        // Splits into at most three words, and the third keeps its spaces. "type Search two words"
        // types "two words", so object paths can't hold spaces.
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped and keep the session running.
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        try
        {
            // Only PathException becomes an error line. A missing argument or a number that fails
            // to parse throws out of Execute.
            switch (words[0])
            {
                // The invariant culture makes "0.5" parse the same on every machine.
                case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "click": Click(Find(words[1])); break;
                case "drag": Drag(Find(words[1]), Find(words[2])); break;
                case "hold": Hold(Find(words[1]), float.Parse(words[2], CultureInfo.InvariantCulture)); break;
                case "type": Type(Find(words[1]), words.Length > 2 ? words[2] : ""); break;
                case "set": SetValue(Find(words[1]), float.Parse(words[2], CultureInfo.InvariantCulture)); break;
                case "show": Show(words.Length > 1 ? Find(words[1]) : null); break;
                case "quit": return false;
                default: Debug.Log("error: unknown command " + words[0]); break;
            }
        }
        catch (PathException e)
        {
            Debug.Log("error: " + e.Message);
        }
        return true;
    }

    readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
    long frames;

    /// <summary>One frame of the player loop; in real time, frames keep pace with the wall clock.</summary>
    public void Frame()
    {
        Engine.Frame(FrameTime);
        frames++;
        if (!Realtime) return;
        // How many milliseconds the game is ahead of the wall clock. After 60 frames the target is
        // 1000 ms, so with 700 ms elapsed it sleeps 300. A loop that has fallen behind never
        // sleeps and runs frames back to back until it catches up.
        int ahead = (int)(frames * FrameTime * 1000 - clock.ElapsedMilliseconds);
        if (ahead > 0) Thread.Sleep(ahead);
    }

    public void Wait(float seconds)
    {
        // Half a frame of slack absorbs float rounding. "wait 0.1" runs 6 frames rather than 7,
        // and a wait of zero or less runs none.
        for (float waited = 0; waited < seconds - FrameTime / 2; waited += FrameTime) Frame();
    }

    class PathException : Exception { public PathException(string message) : base(message) { } }

    static IEnumerable<Transform> Roots()
    {
        // Only top-level live objects, used when show has no path.
        return Resources.FindObjectsOfTypeAll<Transform>().Where(t => t.parent == null && t.gameObject.Live);
    }

    /// <summary>The first name is looked up anywhere; the rest are children by name or #index. An active match wins.</summary>
    public GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        var found = new List<GameObject>();
        // FindObjectsOfTypeAll includes inactive objects, so a first name can match a hidden
        // screen. Every live match is tried as a start.
        foreach (Transform start in Resources.FindObjectsOfTypeAll<Transform>().Where(t => t.gameObject.Live && t.name == parts[0]))
        {
            IEnumerable<Transform> current = new[] { start };
            foreach (string part in parts.Skip(1))
            {
                // "#n" takes child n by position, e.g. "Packs/#1". A parent with too few children
                // drops out without an error. Any other part keeps every child of that name.
                current = part.StartsWith("#")
                    ? current.Where(t => int.Parse(part.Substring(1)) < t.childCount).Select(t => t.GetChild(int.Parse(part.Substring(1))))
                    : current.SelectMany(t => t.Cast<Transform>().Where(c => c.name == part));
            }
            found.AddRange(current.Select(t => t.gameObject));
        }
        // OrderBy is stable, so among active matches the first one found wins. An inactive match
        // is returned only when no active match exists.
        return found.OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault() ?? throw new PathException("no object at " + path);
    }

    static string PathOf(Transform t)
    {
        // The full path from the root. Since Find looks up its first name anywhere, this path can
        // be passed back to Find.
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    /// <summary>As Unity's event system: the first object up the hierarchy with an active handler gets the event.</summary>
    static void Send<T>(GameObject target, PointerEventData data, Action<T, PointerEventData> call) where T : class
    {
        // Walks up from the target. Every active handler on the first object that has any gets the
        // call, and nothing above it does. With no handler up to the root, the event is dropped.
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            var handlers = t.GetComponents<Behaviour>().Where(b => b is T && b.isActiveAndEnabled).Cast<T>().ToList();
            if (handlers.Count == 0) continue;
            foreach (T handler in handlers) call(handler, data);
            return;
        }
    }

    GameObject hovered;

    /// <summary>Moves the pointer onto the object: the one it leaves gets pointer exit, this one pointer enter.</summary>
    void MoveTo(GameObject over)
    {
        // Staying on the same object sends no enter or exit again.
        if (over == hovered) return;
        // An object that has gone inactive since it was entered gets no pointer exit.
        if (hovered != null && hovered.activeInHierarchy) Send<IPointerExitHandler>(hovered, new PointerEventData(), (h, d) => h.OnPointerExit(d));
        hovered = over;
        Send<IPointerEnterHandler>(over, new PointerEventData(), (h, d) => h.OnPointerEnter(d));
    }

    PointerEventData Pointer(GameObject over)
    {
        MoveTo(over);
        // The mouse is moved before the event data is built, so handlers reading
        // Input.mousePosition see the target's position.
        Input.mousePosition = over.transform.position;
        return new PointerEventData { position = over.transform.position, pointerCurrentRaycast = new RaycastResult { gameObject = over } };
    }

    static void CheckActive(GameObject target)
    {
        // Inactive targets fail here, before any pointer event is sent.
        if (!target.activeInHierarchy) throw new PathException(target.name + " is not active");
        // As the scene's raycast: an active cover drawn over a part of the field takes the pointer.
        RaycastCover cover = Resources.FindObjectsOfTypeAll<RaycastCover>().FirstOrDefault(c => c.isActiveAndEnabled && target.transform.IsChildOf(c.covered));
        // IsChildOf also holds for the covered transform itself, so a cover blocks it and
        // everything under it. Inactive or disabled covers are skipped.
        if (cover != null) throw new PathException(target.name + " is covered by " + cover.name);
    }

    public void Click(GameObject target)
    {
        CheckActive(target);
        PointerEventData data = Pointer(target);
        // Down, up, then click, in that order. The frame after it lets the handlers' effects run
        // before the next command.
        Send<IPointerDownHandler>(target, data, (h, d) => h.OnPointerDown(d));
        Send<IPointerUpHandler>(target, data, (h, d) => h.OnPointerUp(d));
        Send<IPointerClickHandler>(target, data, (h, d) => h.OnPointerClick(d));
        Frame();
    }

    public void Hold(GameObject target, float seconds)
    {
        CheckActive(target);
        PointerEventData data = Pointer(target);
        Send<IPointerDownHandler>(target, data, (h, d) => h.OnPointerDown(d));
        // Frames run while the pointer is held down, so time-based handlers see the hold.
        Wait(seconds);
        Send<IPointerUpHandler>(target, data, (h, d) => h.OnPointerUp(d));
        Frame();
    }

    public void Drag(GameObject dragged, GameObject target)
    {
        CheckActive(dragged);
        // Both positions are taken before Pointer moves the mouse. Only the dragged object is
        // checked, so the target may be inactive or covered.
        Vector3 from = dragged.transform.position, to = target.transform.position;
        PointerEventData data = Pointer(dragged);
        Send<IPointerDownHandler>(dragged, data, (h, d) => h.OnPointerDown(d));
        Send<IBeginDragHandler>(dragged, data, (h, d) => h.OnBeginDrag(d));
        for (int i = 1; i <= 30; i++)
        {
            Vector2 previous = Input.mousePosition;
            Input.mousePosition = Vector3.Lerp(from, to, i / 20f);
            data.position = Input.mousePosition;
            // Each drag step carries the move since the previous step. The first step starts from
            // the dragged object's position, which Pointer set.
            data.delta = data.position - previous;
            Send<IDragHandler>(dragged, data, (h, d) => h.OnDrag(d));
            Frame();
        }
        // The target gets pointer enter before the up and end-drag events, which still go to the
        // dragged object.
        MoveTo(target);
        data.pointerCurrentRaycast = new RaycastResult { gameObject = target };
        Send<IPointerUpHandler>(dragged, data, (h, d) => h.OnPointerUp(d));
        Send<IEndDragHandler>(dragged, data, (h, d) => h.OnEndDrag(d));
        Frame();
    }

    public void Type(GameObject target, string text)
    {
        // No active or cover check here: the text is set even on a hidden or covered field.
        MoveTo(target);
        TMP_InputField field = target.GetComponent<TMP_InputField>() ?? throw new PathException(target.name + " has no input field");
        // Both events reach listeners in the order a user edit produces them: change first, then
        // end of edit.
        field.text = text;
        field.onValueChanged.Invoke(text);
        field.onEndEdit.Invoke(text);
        Frame();
    }

    public void SetValue(GameObject target, float value)
    {
        MoveTo(target);
        Slider slider = target.GetComponent<Slider>();
        Toggle toggle = target.GetComponent<Toggle>();
        // When an object has both, the slider wins. For a toggle any non-zero value turns it on.
        if (slider != null) slider.value = value;
        else if (toggle != null) toggle.isOn = value != 0;
        else throw new PathException(target.name + " has no slider or toggle");
        Frame();
    }

    public void Show(GameObject under)
    {
        IEnumerable<Transform> roots = under != null ? new[] { under.transform } : Roots();
        foreach (Transform root in roots)
        {
            foreach (Graphic graphic in root.GetComponentsInChildren<Graphic>())
            {
                string text = graphic is Text t ? t.text : graphic is TextMeshProUGUI tmp ? tmp.text : null;
                // Prints only non-empty texts of enabled Text or TextMeshProUGUI graphics, each
                // with a path that Find accepts.
                if (text != null && graphic.enabled && text.Length > 0) Debug.Log(PathOf(graphic.transform) + ": " + text);
            }
        }
    }
}

/// <summary>An image drawn over a part of the scene, such as a gradient over a hand: while active, the pointer can't reach what it covers.</summary>
public class RaycastCover : MonoBehaviour
{
    /// <summary>
    /// This transform and everything under it can't be clicked while the cover's object is active.
    /// </summary>
    public Transform covered;
}
