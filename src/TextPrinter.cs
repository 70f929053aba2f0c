/*
 * Types dialogue into its TextMeshPro one character at a time from a coroutine, playing random
 * voice clips, animating a mouth sprite and showing dialogue tails while it runs. PrintText
 * cancels any running line and starts a new one; markers inside the text change pacing. Update
 * listens for Fire1: the first click drops the remaining pauses, a later one clears the line. A
 * FlagUp line stays up after typing and fires the anim's flag trigger when dismissed; other lines
 * clear themselves after a pause unless marked skippable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class TextPrinter : MonoBehaviour
{
    private const float h = 1.2f;
    private const float letterPause = 0.04f;

    private const float AfterPause = 2.0f;

    private GameObject o;
    private CursorChanger Cursor;
    public Animator anim;

    /// <summary>
    /// True while typing with pauses; once cleared by a click or the end of a FlagUp line,
    /// remaining characters print with no delay or new voice clips.
    /// </summary>
    private bool waits;
    private bool flag_up;
    private RayCast Cm;
    private TextMeshPro ProText;
    private bool WasSymbol;

    

    private AudioSource Voice;
    public List<AudioClip> Sounds;
    public List<SpriteRenderer> DaialogTails;
    public SpriteRenderer mouth;
    public Sprite mouth_pic;
    public AudioSource SoundToStop;
    private bool stop_sound;
    private Coroutine cor;
    /// <summary>
    /// Set by a '%' marker; a skippable line stays on screen after typing until a click removes it.
    /// </summary>
    private bool Skipable;
   
    void Start()
    {
        ProText = GetComponent<TextMeshPro>();
        ProText.fontSize = 699.5f;
        GetComponent<MeshRenderer>().sortingOrder = 100;
        if (GetComponent<AudioSource>())
        {
            Voice = GetComponent<AudioSource>();
        }
        flag_up = false;
        Cm = Camera.main.GetComponent<RayCast>();
        Cursor = Cm.Cursor.GetComponent<CursorChanger>();
    }
    public void PrintText(string text, bool FlagUp, bool StopSound)
    {
        flag_up = FlagUp;
        stop_sound = StopSound;
        if (cor != null)
            StopCoroutine(cor);
        // The handle is kept so a new line or a dismissing click can stop this coroutine.
        cor = StartCoroutine(PrintText2(text));
    }
    private IEnumerator PrintText2(string text)
    {
        Skipable = false;
        WasSymbol = false;
        
        waits = true;
        bool longPauses = true; //Флаг необходимости паузы меж символов, запрещающийся в случае ... 
        bool TailActive = false;// Активен ли хвостик у диалога для персонажа
        if (waits)
            yield return new WaitForSeconds(0.16f);
        string newstr = "";
        for (int j = 0; j < text.Length; j++)
        {
            char letter = text[j];
            // '$' adds a long pause, '#' toggles longPauses, '%' marks the line skippable; none
            // are printed.
            if (letter == '$' || letter == '#' || letter == '%' )
            {
                if (letter == '#')
                {
                    longPauses = !longPauses;
                }
                else
                if (letter == '%')
                {
                    Skipable = true;
                }
            }
            else
            {
                WasSymbol = true;
                if (letter == '@')
                    newstr += " ";
                else
                    newstr += letter;
                ProText.text = newstr;
            }
            // On the last character of a FlagUp line no sound, pause or tail change happens; only
            // the mouth closes.
            if (j + 1 < text.Length || !flag_up)
            {
                if (letter != ' ' && letter != '@' && letter != '#' && letter != '%' && letter != '$')
                {
                    if (letter != '.')
                    {
                        if (waits)
                        {
                            if (mouth_pic != null)
                                mouth.sprite = mouth_pic;
                            // Voice is set only when an AudioSource is present, and Sounds must
                            // hold at least one clip, since both are read here unchecked.
                            if (!Voice.isPlaying)
                            {
                                Voice.clip = Sounds[Random.Range(0, Sounds.Count)];
                                Voice.Play();
                            }
                        }
                        if (!TailActive)
                        {
                            TailActive = true;
                            foreach(SpriteRenderer DT in DaialogTails)
                            {
                                DT.enabled = true;
                            }
                        }
                    }
                    else
                    {
                        if (mouth_pic != null)
                            mouth.sprite = null;
                    }
                    // Timing for "Hi." with long pauses on: 0.16 s start delay, 0.04 s per
                    // character, 0.32 s more after the period, then 2 s AfterPause, about 2.6 s
                    // before the text clears.
                    if (waits)
                        yield return new WaitForSeconds(letterPause);
                }
                if (waits)
                    if ((letter == '.' || letter == ',') && longPauses || letter == '$')
                    {
                        yield return new WaitForSeconds(8 * letterPause);
                    }
            }
            else
            {
                if (mouth_pic != null)
                    mouth.sprite = null;
            }
        }
        // A FlagUp line then waits for a click; with waits cleared, Update's next click dismisses
        // it.
        if (flag_up)
        {
            waits = false;
            if (stop_sound)
            {
                SoundToStop.Stop();
            }
            Cursor.CursorMode(2);
        }
        else
        if (!Skipable)
        {
            // Reached only by lines that are neither FlagUp nor skippable, which clear themselves;
            // the AfterPause wait is skipped if '#' left long pauses off.
            if (longPauses && waits)
                yield return new WaitForSeconds(AfterPause);
            foreach (SpriteRenderer DT in DaialogTails)
            {
                DT.enabled = false;
            }
            ProText.text = "";
        }
    }
    void Update()
    {
        // Clicks count only on skippable lines, or FlagUp lines once a character has shown;
        // Skipable is false until '%' is reached, so earlier clicks are ignored.
        if (Skipable || (flag_up && WasSymbol))
        {
            if (Input.GetButtonDown("Fire1")&& !Cm.pause)
            {
                // First click while typing: the rest of the line prints at once and the cursor
                // mode changes.
                if (waits)
                {
                    waits = false;
                    Cursor.CursorMode(2);
                }
                else
                {
                    // Later click, once waits is false: hides tails, stops the coroutine and
                    // empties the text; a FlagUp line also resets its flag and fires the anim's
                    // flag trigger.
                    Skipable = false;
                    for (int a = 0; a < DaialogTails.Count; a++)
                    {
                        DaialogTails[a].enabled = false;
                    }
                    StopCoroutine(cor);
                    ProText.text = "";
                    if (flag_up)
                    {
                        flag_up = false;
                        anim.SetTrigger("flag");
                        Cursor.CursorMode(3);
                    }
                }
            }
        }
    }
}
