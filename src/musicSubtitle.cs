/*
 * Shows a caption for the clip playing on the active object named music. After each scene load it
 * looks that object up; if found, the component is enabled and Update writes the caption every
 * frame, otherwise it is disabled and the text cleared. Awake keeps it disabled until a load finds
 * a music object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class musicSubtitle : MonoBehaviour
{
    private TextMeshPro txt;
    private AudioSource music;
    private void Awake()
    {
        enabled = false;//Пока не найдём новый объект с музыкой
        SceneManager.sceneLoaded += OnSceneLoadedMusicSubtitle;
        txt = GetComponent<TextMeshPro>();
    }
    void OnSceneLoadedMusicSubtitle(Scene scene, LoadSceneMode mode)
    {
        // GameObject.Find sees only active objects, so an inactive music object counts as missing.
        GameObject MusicObj = GameObject.Find("music");
        if (MusicObj != null)
        {
            music = MusicObj.GetComponent<AudioSource>();
            enabled = true;
        }
        else
        {
            enabled = false;
            txt.text = "";
        }
    }
    void Update()
    {
        // A caption shows only while the source plays above zero volume; a stopped or muted
        // source, or an unlisted clip name, clears the text.
        if(music.isPlaying&&music.volume>0)
        switch (music.clip.name)
        {
            // Clip names must match exactly, since a string switch compares ordinally and
            // case-sensitively.
            case "Krilatov_Polet":
                txt.text = "♫ Евгений Крылатов - \"Полёт\" ♫";
                break;
            case "shofer":
                txt.text = "♫ Песенка шофёра на тему из к/ф \"Там, где кончается асфальт\" ♫\nтекст Алексея Виницкого, исполнение Валерия Яценко";
                break;
            case "oruorane":
                txt.text = "♫ Звёздный пустырь - \"Воспоминания\" ♫";
                break;
            case "leGaminDeParise":
                txt.text = "♫ Оркестр Поля Мориа - \"Le gamin de Paris\" ♫";
                break;
            case "spring":
                txt.text = "♫ Sunlight Ascending - \"Spring: This Was Your Place\" ♫";
                break;
            case "vivaldi":
                txt.text = "♫ Антонио Вивальди - \"Времена года, Зима\" ♫\n(отрывок)";
                break;
            case "apollon":
                txt.text = "♫ Грегорио Паньягуа - \"Deuxieme Hymne Delphique a Apollon\" ♫\n(отрывок)";
                break;
            case "ourjourney":
                txt.text = "♫ Андреа Барони - \"Those Little Things\" ♫";
                break;
            case "refining":
                txt.text = "♫ ibi - \"Refining\" ♫\n(отрывок)";
                break;
            default:
                txt.text = "";
                break;
        }
        else
            txt.text = "";
    }
}
