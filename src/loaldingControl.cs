using UnityEngine;

public class loaldingControl : MonoBehaviour
{
    float time;
    private int index;
    // Use this for initialization
    void Start()
    {
        Debug.Log(index);
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;

        if (time > 0.15f)
        {
            index++;
            time = 0;
            gameObject.GetComponent<UISprite>().spriteName = index.ToString();
        }
        // Reset comes after sprite "10" is shown, so frames cycle 1 to 10; "0" never displays.
        if (index > 9)
        {
            index = 0;
        }
    }
}
