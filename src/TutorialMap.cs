/*
 * Runs the map tutorial as a chain of steps. Each step shows a selector with localized texts over
 * a target object or a world point and fades it in. A button press or hideArrow fades it out, and
 * the end of that fade calls nextStep. Every public array is read at the static step index, which
 * nextStep increments after showing an entry.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TutorialMap : MonoBehaviour {

    public Camera camera;
    public CanvasGroup arrow; // селектор
    public CanvasGroup text;
    public Text textBoxBottom; // тексты
    public Text textBoxUp;
    public Text textBoxCenteredBottom;
    public Text textBoxCenteredUp;
    public Button btn; // кнопки
    public Button btnBig;
    public float fadeSpeed; // скорость затухания прозрачности селектора

    /// <summary>
    /// Each array needs an entry for every step shown, since one index reads them all.
    /// </summary>
    public GameObject[] targets;  // цели
    public float[] scale;         // масштаб
    public string[] textUp;       // тексты
    public string[] textDown;
    public string[] textCenteredUp;
    public string[] textCenteredDown;
    public float[] x;             // координаты по иксу
    public float[] y;             // координаты по игреку

    public int PlanetStep; // шаг, на котором нужно зафиксировать планету

    /// <summary>
    /// Static, so it survives this object's destruction and a scene load; after showing entry n it
    /// holds n + 1.
    /// </summary>
    public static int step = 0;


    /// <summary>
    /// Places the selector on the object's position; an empty text key blanks its box instead of
    /// being looked up.
    /// </summary>
    public void showArrow(GameObject gameObject, float scale, string _textUp, string _textBottom, string _textCenteredBottom, string _textCenteredUp)
    {
        // текст в селектор
        if (_textUp == string.Empty) { textBoxUp.text = string.Empty; }
        else { textBoxUp.text = LocalizationManager.GetText(_textUp); }

        if (_textBottom == string.Empty) { textBoxBottom.text = string.Empty; }
        else { textBoxBottom.text = LocalizationManager.GetText(_textBottom); }

        if (_textCenteredUp == string.Empty) { textBoxCenteredUp.text = string.Empty; }
        else { textBoxCenteredUp.text = LocalizationManager.GetText(_textCenteredUp); }

        if (_textCenteredBottom == string.Empty) { textBoxCenteredBottom.text = string.Empty; }
        else { textBoxCenteredBottom.text = LocalizationManager.GetText(_textCenteredBottom); }

        // позиционируем селектор
        arrow.transform.localScale = new Vector3(scale, scale, scale);
        arrow.transform.position = gameObject.transform.position;

        
        StartCoroutine(FadeIn());
    }
    public void showArrow(float x, float y, float scale, string _textUp, string _textBottom, string _textCenteredBottom, string _textCenteredUp)
    {
        // текст в селектор
        if (_textUp == string.Empty) { textBoxUp.text = string.Empty; }
        else { textBoxUp.text = LocalizationManager.GetText(_textUp); }

        if (_textBottom == string.Empty) { textBoxBottom.text = string.Empty; }
        else { textBoxBottom.text = LocalizationManager.GetText(_textBottom); }

        if (_textCenteredUp == string.Empty) { textBoxCenteredUp.text = string.Empty; }
        else { textBoxCenteredUp.text = LocalizationManager.GetText(_textCenteredUp); }

        if (_textCenteredBottom == string.Empty) { textBoxCenteredBottom.text = string.Empty; }
        else { textBoxCenteredBottom.text = LocalizationManager.GetText(_textCenteredBottom); }

        // позиционируем селектор
        arrow.transform.localScale = new Vector3(scale, scale, scale);
        // Converts the world point to screen coordinates, unlike the object overload, which copies
        // the position as it is.
        arrow.transform.position = camera.WorldToScreenPoint(new Vector2(x,y));


        StartCoroutine(FadeIn());
    }

    public void hideArrow()
    {
        // Stops a running FadeIn first so the two loops do not change alpha in the same frames.
        StopAllCoroutines();
        StartCoroutine(FadeOut());
    }

    /// <summary>
    /// Сделать вывод селектора
    /// </summary>
    IEnumerator FadeIn()
    {
        // Each frame adds fadeSpeed times the frame time to both groups; with fadeSpeed 2 at 60
        // frames per second that takes about 30 frames from 0 to 1. A fadeSpeed that is not
        // positive never ends the loop.
        while (arrow.alpha < 1)
        {
            text.alpha += fadeSpeed * Time.deltaTime;
            arrow.alpha += fadeSpeed * Time.deltaTime;
            yield return null;
        }
        // установить значения равными точно 1
        text.alpha = 1;
        arrow.alpha = 1;
    }

    /// <summary>
    /// Убрать селектор
    /// </summary>
    IEnumerator FadeOut()
    {
        while (arrow.alpha > 0)
        {
            text.alpha -= fadeSpeed * Time.deltaTime;
            arrow.alpha -= fadeSpeed * Time.deltaTime;
            yield return null;
        }
        // установить значения равными точно 0
        text.alpha = 0;
        arrow.alpha = 0;
        // Chains to the next step, so each finished fade-out advances the tutorial.
        nextStep();
    }
    public void nextStep()
    {
        // After two entries have been shown, turns the tutorial off and saves; Destroy only takes
        // effect at frame end, so the flag check below is what returns.
        if (step == 2) {

                    UserData.Instance.tutorialAvailable = false;
                    UserData.Instance.Save();
                    Destroy(gameObject);
        }

        if (!UserData.Instance.tutorialAvailable) { return; }

        // A point of (0, 0) selects the object overload; any other pair is used as coordinates.
        if (x[step] == 0 && y[step] == 0) {
            showArrow(targets[step], scale[step], textUp[step], textDown[step], textCenteredDown[step], textCenteredUp[step]);
        } else {
            showArrow(x[step], y[step], scale[step], textUp[step], textDown[step], textCenteredDown[step], textCenteredUp[step]);
        }
            step++;
    }
    public void OnPressBtn()
    {
        // Cancels any fade in progress before a new fade-out starts.
        StopAllCoroutines();

        // At step 2 the button loads the Level scene instead of chaining to nextStep.
        if (step == 2) {
            MapUI.instance.ShowLoading();
            Application.LoadLevel("Level");
            step = 7; // the level's step that takes the tap on planet 1 (Target.OnMouseUp)
            Destroy(gameObject);
        }

        // Step 1 means entry 0 is showing; this fixes the level to 1 and opens its info window.
        if (step == 1) {
			UserData.Instance.lastSelectedLevelID = 1;  // жестко задаем, чтобы сохранить прогресс в туториале
			UserData.Instance.SetUniverse();
			AnalitycsManager.ReportLevel();
            WindowsController.instance.OpenLevelInfo(null);
            // Keeps the tutorial drawn above the window just opened.
            transform.SetAsLastSibling();
            btnBig.enabled = false;
            Destroy(btnBig);
            StartCoroutine(FadeOut());
        }else {
            StartCoroutine(FadeOut());
        }

    }
    // Use this for initialization
    void Start () {
        // Shows the entry at the current step only while the saved flag allows it; otherwise the
        // overlay removes itself.
        if (UserData.Instance.tutorialAvailable) {
            nextStep();
        }
        else Destroy(gameObject);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
