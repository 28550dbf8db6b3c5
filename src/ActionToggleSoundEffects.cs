/*
 * Button action that flips the global sound-effect volume and relabels itself, so the label always
 * reads "Sounds: On" or "Sounds: Off" to match.
 */
using UnityEngine;

public class ActionToggleSoundEffects : ButtonAction {

    void Start()
    {
        setLabel();
    }

    public override void performAction()
    {
        SoundEffect.toggleVolume();
        setLabel();
    }

    private void setLabel()
    {
        string soundText = "Sounds: ";
        
        // Any volume above zero counts as on.
        if (SoundEffect.getVolume() > .0f)
        {
            soundText += "On";
        }
        else
        {
            soundText += "Off";
        }
        
        button.getLabel().guiText.text = soundText;
    }
}
