using UnityEngine;

// Changes the Value for "Mood" within the Animator on "Boss" to reset bosses mood to neutral
public class MoodSwitch : MonoBehaviour
{
    Animator boss;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Looks up the Animator again on each call, so the cached field is only set once this has run.
    /// </summary>
    private void MoodNeutral()
    {
        boss = gameObject.GetComponent<Animator>();
        boss.SetInteger("Mood", 0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
