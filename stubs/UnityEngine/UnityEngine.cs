// Stand-in for Unity's engine (UnityEngine), not Unity itself: only the members the TicTacToe steps call.
// It draws by printing one line a call, and takes the frame's mouse click from the player in stubs/Player.
using System;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }

    public class MonoBehaviour
    {
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class AudioSource : Object
    {
        public void Play()
        {
            Console.WriteLine("Play " + name);
        }
    }

    public class GUISkin
    {
    }

    public class GUIContent
    {
        public Texture image;

        public GUIContent(Texture image)
        {
            this.image = image;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    // The frame's mouse click, handed in by the player as Unity's own event; null in a frame without a click
    public class Event
    {
        /// <summary>
        /// Null in frames without a click, whereas in Unity Event.current is never null inside
        /// OnGUI.
        /// </summary>
        public static Event current;
        public (float x, float y) mousePosition;
    }

    public static class GUI
    {
        public static GUISkin skin { get; set; }

        public static void Label(Rect position, GUIContent content)
        {
            Draw("Label", position, content.image.name);
        }

        public static void Label(Rect position, Texture image)
        {
            Draw("Label", position, image.name);
        }

        public static void Box(Rect position, Texture image)
        {
            Draw("Box", position, image.name);
        }

        public static bool Button(Rect position, GUIContent content)
        {
            return Button(position, content.image);
        }

        public static bool Button(Rect position, Texture image)
        {
            Draw("Button", position, image.name);
            return Clicked(position);
        }

        // The value at the click's x across the slider, from leftValue to rightValue, when the click lies inside it
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            if (Clicked(position))
            {
                value = leftValue + (Event.current.mousePosition.x - position.x) / position.width * (rightValue - leftValue);
            }
            Draw("HorizontalSlider", position, FormattableString.Invariant($"{value}"));
            return value;
        }

        static void Draw(string call, Rect position, string shown)
        {
            Console.WriteLine(FormattableString.Invariant($"{call} {position.x} {position.y} {position.width} {position.height} {shown}"));
        }

        static bool Clicked(Rect position)
        {
            Event click = Event.current;
            // The right and bottom edges count as inside here, whereas Unity's Rect.Contains
            // excludes them.
            return click != null
                && click.mousePosition.x >= position.x && click.mousePosition.x <= position.x + position.width
                && click.mousePosition.y >= position.y && click.mousePosition.y <= position.y + position.height;
        }
    }

    public static class Mathf
    {
        public static int Abs(int value)
        {
            return Math.Abs(value);
        }

        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }

        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }
    }

    /// <summary>
    /// time is settable here so the player can set it, whereas Unity's Time.time is read-only.
    /// </summary>
    public static class Time
    {
        // Seconds since the game started, set by the player at the start of each frame
        public static float time { get; set; }
    }

    public static class Random
    {
        // An int from min up to, but not including, max
        public static int Range(int min, int max)
        {
            return System.Random.Shared.Next(min, max);
        }
    }
}
