/*
 * Static helpers used across the game: a bounded random integer, sprite corner and placement math
 * in world units, axis shifts, lookup of children by name, fixed platform flags, Base64 text
 * conversion and number formatting. Every member is static. The only mutable state is last_random,
 * which random_not_duplicate reads and writes for every caller, whatever range each one asks for.
 * Placing a transform at position_from_corner's result and then calling get_corner for the same
 * corner gives back the original point, as long as the bounds size is unchanged.
 */
using System;
using System.Globalization;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class helper : MonoBehaviour
{
    public enum PUZZLE_POSITION
    {
        LEFT_TOP_4, RIGHT_TOP_4, LEFT_BOTTOM_4, RIGHT_BOTTOM_4,
        TOP_3, BOTTOM_3, CENTER_3_VERTICAL,
        LEFT_3, RIGHT_3, CENTER_3_HORIZONTAL,
        NONE
    }

    private const int
        CORNER_TOP_LEFT = 1,
        CORNER_TOP_RIGHT = 2,
        CORNER_BOTTOM_LEFT = 3,
        CORNER_BOTTOM_RIGHT = 4;

    static int amount_pixel_border;

    private const int
        SHIFT_LEFT = 1,
        SHIFT_RIGHT = 2,
        SHIFT_TOP = 3,
        SHIFT_BOTTOM = 4;

    /// <summary>
    /// Holds the last value handed out by random_not_duplicate. All callers share it, and it starts
    /// at 0.
    /// </summary>
    private static int last_random = 0;

    /// <summary>
    /// Returns an integer from min to max inclusive. Range is asked for min-1 up to max, because
    /// the int overload excludes max+1, and a result of min-1 is clamped up to min. That makes min
    /// twice as likely as any other value. Example: random(1, 2) draws 0, 1 or 2, and 0 becomes 1,
    /// so it returns 1 two times in three.
    /// </summary>
    public static int random(int min, int max)
    {
        var clamp_value = UnityEngine.Random.Range(min - 1, max + 1);
        if (clamp_value > max)
        {
            clamp_value = max;
        }

        if (clamp_value < min)
        {
            clamp_value = min;
        }

        return clamp_value;
    }

    /// <summary>
    /// Redraws until the result differs from last_random, then stores it. When the range holds two
    /// values and last_random is one of them, the loop forces the other, so random_not_duplicate(0,
    /// 1) alternates. When min equals max the loop is skipped and min is returned even if it
    /// repeats.
    /// </summary>
    public static int random_not_duplicate(int min, int max)
    {
        var clamp_value = random(min, max);
        while (clamp_value == last_random && min < max)
        {
            clamp_value = random(min, max);
        }

        last_random = clamp_value;
        return clamp_value;
    }

    public static Vector3 set_vector3_x(Vector3 v3, float x_new)
    {
        return new Vector3(x_new, v3.y, v3.z);
    }

    public static Vector3 set_vector3_y(Vector3 v3, float y_new)
    {
        return new Vector3(v3.x, y_new, v3.z);
    }

    public static Vector3 set_vector3_z(Vector3 v3, float z_new)
    {
        return new Vector3(v3.x, v3.y, z_new);
    }

    //Calculate position of current object
    private static Vector3 position_from_corner(GameObject go, Vector3 corner_position, int corner)
    {
        float height = Camera.main.orthographicSize;
        float width = Camera.main.aspect * height;
        // Needs a SpriteRenderer on go. Its bounds are in world units, so the object's scale is
        // already included.
        var render = go.GetComponent<SpriteRenderer>();
        Bounds bounds = render.bounds;
        var ret = corner_position;
        // Moves half the bounds size inward from the given corner to find where the transform must
        // sit for that corner of the sprite to land on corner_position. Example: bounds of 2 by 1
        // with the top-left at (0, 0) give (1, -0.5). An unknown corner value returns
        // corner_position unchanged.
        switch (corner)
        {
            case CORNER_TOP_LEFT:
                ret += new Vector3(bounds.size.x / 2, -bounds.size.y / 2, 0);
                break;
            case CORNER_TOP_RIGHT:
                ret += new Vector3(-bounds.size.x / 2, -bounds.size.y / 2, 0);
                break;
            case CORNER_BOTTOM_LEFT:
                ret += new Vector3(bounds.size.x / 2, bounds.size.y / 2, 0);
                break;
            case CORNER_BOTTOM_RIGHT:
                ret += new Vector3(-bounds.size.x / 2, bounds.size.y / 2, 0);
                break;
        }

        return ret;
    }

    //Calculate position of object that position_from_corner
    public static Vector3 position_from_corner_top_left(GameObject gameObject, Vector3 corner_position)
    {
        return position_from_corner(gameObject, corner_position, CORNER_TOP_LEFT);
    }

    public static Vector3 position_from_corner_top_right(GameObject gameObject, Vector3 corner_position)
    {
        return position_from_corner(gameObject, corner_position, CORNER_TOP_RIGHT);
    }

    public static Vector3 position_from_corner_bottom_left(GameObject gameObject, Vector3 corner_position)
    {
        return position_from_corner(gameObject, corner_position, CORNER_BOTTOM_LEFT);
    }

    public static Vector3 position_from_corner_bottom_right(GameObject gameObject, Vector3 corner_position)
    {
        return position_from_corner(gameObject, corner_position, CORNER_BOTTOM_RIGHT);
    }

    //Get corner position from center of object
    private static Vector3 get_corner(GameObject go, int corner)
    {
        float height = Camera.main.orthographicSize;
        float width = Camera.main.aspect * height;
        var render = go.GetComponent<SpriteRenderer>();
        Bounds bounds = render.bounds;
        Vector3 position = go.transform.position;
        // Reverse of position_from_corner, measured from transform.position rather than
        // bounds.center. An object at (1, -0.5) with bounds of 2 by 1 has its top-left corner at
        // (0, 0).
        switch (corner)
        {
            case CORNER_TOP_LEFT:
                position += new Vector3(-bounds.size.x / 2, bounds.size.y / 2, 0);
                break;
            case CORNER_TOP_RIGHT:
                position += new Vector3(bounds.size.x / 2, bounds.size.y / 2, 0);
                break;
            case CORNER_BOTTOM_LEFT:
                position += new Vector3(-bounds.size.x / 2, -bounds.size.y / 2, 0);
                break;
            case CORNER_BOTTOM_RIGHT:
                position += new Vector3(bounds.size.x / 2, -bounds.size.y / 2, 0);
                break;
        }

        return position;
    }

    public static Vector3 get_corner_top_left(GameObject go)
    {
        return get_corner(go, CORNER_TOP_LEFT);
    }

    public static Vector3 get_corner_top_right(GameObject go)
    {
        return get_corner(go, CORNER_TOP_RIGHT);
    }

    public static Vector3 get_corner_bottom_left(GameObject go)
    {
        return get_corner(go, CORNER_BOTTOM_LEFT);
    }

    public static Vector3 get_corner_bottom_right(GameObject go)
    {
        return get_corner(go, CORNER_BOTTOM_RIGHT);
    }

    /// <summary>
    /// Moves along one axis, with top meaning +y and bottom meaning -y. A negative distance moves
    /// the other way, and an unknown direction returns the position unchanged.
    /// </summary>
    private static Vector3 shift_object(Vector3 position, float distance, int direction)
    {
        switch (direction)
        {
            case SHIFT_LEFT:
                return new Vector3(position.x - distance, position.y, position.z);

            case SHIFT_RIGHT:
                return new Vector3(position.x + distance, position.y, position.z);

            case SHIFT_TOP:
                return new Vector3(position.x, position.y + distance, position.z);

            case SHIFT_BOTTOM:
                return new Vector3(position.x, position.y - distance, position.z);
            default:
                return position;
        }
    }

    public static Vector3 shift_position_left(Vector3 position, float distance)
    {
        return shift_object(position, distance, SHIFT_LEFT);
    }

    public static Vector3 shift_position_right(Vector3 position, float distance)
    {
        return shift_object(position, distance, SHIFT_RIGHT);
    }

    public static Vector3 shift_position_top(Vector3 position, float distance)
    {
        return shift_object(position, distance, SHIFT_TOP);
    }

    public static Vector3 shift_position_bottom(Vector3 position, float distance)
    {
        return shift_object(position, distance, SHIFT_BOTTOM);
    }

    /// <summary>
    /// Rounds to tenths, so 1.26 becomes 1.3. Mathf.Round sends exact halves to the even neighbour,
    /// so 2.25 gives 2.2.
    /// </summary>
    public static float round_1_decimal(float f)
    {
        return Mathf.Round(f * 10f) / 10f;
    }


    /// <summary>
    /// Accepts HTML-style strings such as "#ffffff79", where the last two hex digits are alpha.
    /// </summary>
    public static Color color_from_hex(string hex_color)
    {
        var color = Color.grey;
        ColorUtility.TryParseHtmlString(hex_color, out color);
        return color;
    }

    /// <summary>
    /// Checks direct children only, in sibling order, and returns the first exact name match or
    /// null. A null parent throws when its transform is read, so chained lookups fail at the first
    /// missing level.
    /// </summary>
    public static GameObject get_child(GameObject parent, string child_name)
    {
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            if (parent.transform.GetChild(i).name.Equals(child_name))
            {
                return parent.transform.GetChild(i).gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// Walks the children like get_child but matches on a case-sensitive substring. With several
    /// matches, the earliest sibling wins.
    /// </summary>
    public static GameObject get_child_contains(GameObject parent, string child_name)
    {
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            if (parent.transform.GetChild(i).name.Contains(child_name))
            {
                return parent.transform.GetChild(i).gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// Replaces go with an active clone under the same parent. The clone becomes the last child, so
    /// in a UI canvas it draws above its siblings. Its name is reset because Instantiate appends
    /// "(Clone)". Destroy takes effect at the end of the frame, and callers must keep using the
    /// returned object.
    /// </summary>
    public static GameObject GUI_top(GameObject go)
    {
        var guiChild = UnityEngine.Object.Instantiate(go, go.transform.parent);
        guiChild.SetActive(true);
        guiChild.name = go.name;
        UnityEngine.Object.Destroy(go);
        return guiChild;
    }

    /// <summary>
    /// These flags are fixed: the build reports Android, not iOS and not the editor, on any device.
    /// </summary>
    public static bool is_ios
    {
        get
        {
            return false;
        }
    }

    public static bool is_android
    {
        get
        {
            return true;
        }
    }

    public static bool is_editor
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Reads Build.MANUFACTURER and Build.MODEL through the Java bridge, so it only works in an
    /// Android player. It is true when the manufacturer equals "amazon" in any case and the model
    /// contains "aft" or "kf" in any case.
    /// </summary>
    public static bool is_amazon
    {
        get
        {
            var build = new AndroidJavaClass("android.os.Build");
            var device_manufacturer = build.GetStatic<string>("MANUFACTURER");
            var device_model = build.GetStatic<string>("MODEL");
            var is_amazon_manufacturer = device_manufacturer.ToLower().Equals("Amazon".ToLower());
            var is_amazon_model = device_model.ToLower().Contains("AFT".ToLower()) || device_model.ToLower().Contains("KF".ToLower());
            return is_amazon_manufacturer && is_amazon_model;
        }
    }

    /// <summary>
    /// Base64 of the UTF-8 bytes, so "hi" becomes "aGk=". decode64 reverses this and throws
    /// FormatException on invalid Base64.
    /// </summary>
    public static string encode64(string inputText)
    {
        var textBytes = Encoding.UTF8.GetBytes(inputText);
        return Convert.ToBase64String(textBytes);
    }

    public static string decode64(string encodedText)
    {
        var bytes = Convert.FromBase64String(encodedText);
        return Encoding.UTF8.GetString(bytes);
    }

    /// <summary>
    /// Prints only when is_editor is true, which with the fixed flag above means never.
    /// </summary>
    public static void LOG_EDITOR(string log)
    {
        if (is_editor)
        {
            print(log);
        }
    }

    /// <summary>
    /// Groups digits in threes with a space, so 1234567 gives "1 234 567" and -1500 gives "-1 500".
    /// The invariant format is cloned because the shared instance is read-only.
    /// </summary>
    public static string format_thousand_space(int num)
    {
        var myInfo = (NumberFormatInfo) CultureInfo.InvariantCulture.NumberFormat.Clone();
        myInfo.NumberGroupSeparator = " ";
        return num.ToString("#,0", myInfo);
    }
}
