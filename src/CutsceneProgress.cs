/*
 * On Awake, registers itself as the static Instance, caches a slider and two texts from its first
 * three children, and resets the slider to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutsceneProgress : MonoBehaviour
{
    public static CutsceneProgress Instance;
    private Slider _slider;
    private Text _text;
    private Text _textBFB;
    void Awake()
    {
        Instance = this;
        // Children are looked up by position, so the hierarchy must keep the slider at index 0 and
        // the texts at indices 1 and 2.
        _text = transform.GetChild(1).GetComponent<Text>();
        _slider = transform.GetChild(0).GetComponent<Slider>();
        _textBFB = transform.GetChild(2).GetComponent<Text>();

        _slider.value = 0;
    }
}
