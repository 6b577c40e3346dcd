// Stand-in for Adventure Creator's managers, options and sounds (SettingsManager, StateHandler, SaveSystem, Options, RuntimeLanguages, Music, Sound): they keep their values.
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
    public enum MovementMethod { PointAndClick, Direct }
    public enum InputMethod { MouseAndKeyboard, KeyboardOrController }
    public enum GameState { Normal, Cutscene, Paused }

    public class SettingsManager : ScriptableObject
    {
        public MovementMethod movementMethod = MovementMethod.PointAndClick;
        public InputMethod inputMethod = InputMethod.MouseAndKeyboard;
    }

    /// <summary>The game's state, and whether the input, cursor and movement systems are on.</summary>
    public class StateHandler
    {
        public GameState gameState = GameState.Normal;
        public bool inputSystemOn = true;
        public bool cursorSystemOn = true;
        public bool movementSystemOn = true;

        public bool IsPaused()
        {
            return gameState == GameState.Paused;
        }

        public bool IsInGameplay()
        {
            return gameState == GameState.Normal;
        }

        public void SetInputSystem(bool state)
        {
            inputSystemOn = state;
        }

        public void SetCursorSystem(bool state)
        {
            cursorSystemOn = state;
        }

        public void SetMovementSystem(bool state)
        {
            movementSystemOn = state;
        }
    }

    public class SaveSystem
    {
        /// <summary>Host: the number of saves, and of autosaves among them.</summary>
        public int numSaves;
        public int numAutoSaves;

        public int GetNumSaves(bool includeAutoSaves = true)
        {
            return includeAutoSaves ? numSaves : numSaves - numAutoSaves;
        }
    }

    /// <summary>The player's options: language (0 is the original one), music volume (0 to 1) and subtitles.</summary>
    public static class Options
    {
        static int language;
        static float musicVolume = 1f;
        static bool showSubtitles;

        public static int GetLanguage() => language;
        public static void SetLanguage(int languageIndex) => language = languageIndex;

        public static float GetMusicVolume() => musicVolume;
        public static void SetMusicVolume(float volume) => musicVolume = volume;

        public static bool GetSubtitles() => showSubtitles;
        public static void SetSubtitles(bool show) => showSubtitles = show;

        internal static void Clear()
        {
            language = 0;
            musicVolume = 1f;
            showSubtitles = false;
        }
    }

    /// <summary>Translations of the game's lines, by line id and language.</summary>
    public class RuntimeLanguages
    {
        readonly Dictionary<(int, int), string> translations = new Dictionary<(int, int), string>();

        /// <summary>Host: fills the translation table.</summary>
        public void SetTranslation(int lineID, int language, string text)
        {
            translations[(lineID, language)] = text;
        }

        /// <summary>The line's translation in that language, else the given text.</summary>
        public string GetTranslation(string originalText, int lineID, int language)
        {
            string text;
            return translations.TryGetValue((lineID, language), out text) ? text : originalText;
        }
    }

    /// <summary>The music track: its volume is kept (nothing plays).</summary>
    public class Music
    {
        public float volume = 1f;

        public void SetVolume(float newVolume)
        {
            volume = newVolume;
        }
    }

    /// <summary>A sound effect: Play counts the call and plays the AudioSource on its object, if any.</summary>
    public class Sound : MonoBehaviour
    {
        public int playCount;

        public void Play()
        {
            playCount++;
            AudioSource audioSource = GetComponent<AudioSource>();
            if (audioSource != null)
            {
                audioSource.Play();
            }
        }
    }
}
