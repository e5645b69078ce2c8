/*
 * Shows a pet's name, level label, level number and designation sprite, and wires the set button
 * to re-run App's listener setup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CGroupView : MainPanelGroupViewBase {

    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text levelDesignationText;
    [SerializeField]
    private Text levelText;
    [SerializeField]
    private Image designationImg;
    [SerializeField]
    private M_Button setButton;
    [SerializeField]
    private M_Button fightButton;
    

    public void Awake() {
        setButton.onClick.AddListener(() => {
            MyFramework.MonoSingleton<App>.Instance().InitListeners();
        });
        fightButton.onClick.AddListener(() => {
        });
    }

    void OnDestroy() {
        // Clears every listener on both buttons, including any added outside Awake.
        setButton.onClick.RemoveAllListeners();
        fightButton.onClick.RemoveAllListeners();
    }

    public void ShowName(string name) {
        nameText.text = name;
    }

    public void ShowLevelDesignationText(string levelDesignation) {
        // Appends "LV." after the given text, so "Elite" is shown as "EliteLV.".
        levelDesignationText.text = levelDesignation + "LV.";
    }

    public void ShowLevelText(int level) {
        levelText.text = level.ToString();
    }

    public void ShowDesignation(Sprite image) {
        designationImg.sprite = image;
    }
}
