using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AnimatedText : MonoBehaviour {

    public Text TextArea;
    public string[] MissionStateMent;
    int stringIndex;
    int characterIndex;
    
    void Start () {
       StartCoroutine("WaitForNextLetter");
    }

    /// <summary>
    /// Every 0.1 seconds shows one more letter of the current statement; 'Substring(0,
    /// characterIndex)' allows characterIndex up to Length, so a 5-letter string takes 6 ticks.
    /// </summary>
    IEnumerator WaitForNextLetter()
    {
        while(true)
        {
            
            yield return new WaitForSeconds(0.1f);
            TextArea.text = MissionStateMent[stringIndex].Substring(0, characterIndex);
            characterIndex++;
            // Once the whole statement shows, typing stops and ClearingScreen hides it 5 seconds on.
            if(characterIndex > MissionStateMent[stringIndex].Length)
            {
                StartCoroutine("ClearingScreen");
                yield break;
            }
        }
    }

    IEnumerator ClearingScreen()
    {
        yield return new WaitForSeconds(5);
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
	
	}
}
