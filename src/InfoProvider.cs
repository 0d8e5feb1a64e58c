/*
 * Shows a small "i" marker beside the cursor while the mouse hovers over this object. While a
 * button is held down on it, a fixed box shows a description chosen by the object's name. Both are
 * drawn in OnGUI from flags set by the mouse callbacks.
 */
using UnityEngine;

public class InfoProvider : MonoBehaviour
{
    /// <summary>
    /// Set on mouse-down and cleared on mouse-up, this hides the hover marker and shows the
    /// description box.
    /// </summary>
    bool mouseIsDown = false;
    public bool showl = false;
    string stringToShow = string.Empty;

    void OnMouseOver()
    {
        showl = true;
    }

    void OnMouseExit()
    {
        showl = false;
    }

    void OnMouseDown()
    {
        mouseIsDown = true;
        // The object name is kept only as the switch key and is replaced by the matching
        // description text.
        stringToShow = gameObject.name;


        // Some descriptions are shared by two object names, such as the herb tables and the water
        // taps.
        switch (stringToShow)
        {
            case "Body_2_91":

                stringToShow = ("On this table everyone of the greenhouse can grow and harvest herbs");
                break;
            case "Planter2":

                stringToShow = ("On this table everyone of the greenhouse can grow and harvest herbs");
                break;
            case "Body_1_221":

                stringToShow = ("Here you can write public messages for other people at the Green2House.");
                break;
            case "ToolCabinet":

                stringToShow = ("This is the tool cabinet, where you can borrow all the supplies you might need for your garden.");
                break;
            case "Body_1_2 1":

                stringToShow = ("From the water tap you can get water for your plants.");
                break;
            case "Body_1_69":

                stringToShow = ("From the water tap you can get water for your plants.");
                break;

            case "Body_1_4":

                stringToShow = ("In the vending machine you can find seeds and seed packages with all ingredients for a specific recipe. The packages are ranked from beginner to intermediate and advanced.");
                break;

            // Any object name not listed shows this fallback text.
            default:
                stringToShow = ("Something is not right here");
                break;
        }
    }

    void OnMouseUp()
    {
        mouseIsDown = false;
    }

    void OnGUI()
    {
        if (showl && !mouseIsDown)
        {
            // Input.mousePosition counts y from the bottom of the screen and GUI counts y from the
            // top, so y is flipped before the marker is offset 20 pixels up and left.
            GUI.TextArea(new Rect(Input.mousePosition.x - 20, Screen.height - Input.mousePosition.y - 20, 10, 20), "i");
        }
        if (mouseIsDown)
        {
            // The description uses a fixed 200 by 100 box at (100, 100), whatever the cursor
            // position.
            GUI.TextArea(new Rect(100, 100, 200, 100), stringToShow);
        }
    }
}
