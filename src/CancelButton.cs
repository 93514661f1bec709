using UnityEngine;
using UnityEngine.UI;

public class CancelButton : MonoBehaviour
{
    public IntroductionSpeech introductionSpeech;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ClickButton()
    {
        introductionSpeech.Cancel();
    }

}
