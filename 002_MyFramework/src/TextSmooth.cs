/*
 * A subclass of UI Text that adds nothing and behaves exactly as Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextSmooth : UnityEngine.UI.Text
{

}
