/*
 * Animates a menu screen in which instances with id 0 and id 1 fly across in opposite directions
 * and wrap to the other side at a new random height. The id 0 instance also types a credit line.
 * Holding Space or Return on any instance loads scene 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class eglmain : MonoBehaviour
{
    

    [SerializeField] int id;

    float time =0.1f;

    [SerializeField] Text dev;
    // Start is called before the first frame update
    void Start()
    {
        // Only id 0 types the credit, so with one instance of each id the credit is typed once.
        if(id==0)
        {
            StartCoroutine(typecredit());
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Every instance checks this, so whichever updates first triggers the load.
        if(Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.Return))
        {
            SceneManager.LoadScene(1);
        }

        if(id==0)
        {
            transform.Translate(Vector3.left * 4.0f *Time.deltaTime);
            // Leaving past -12.35 brings it back at x 12 with y from -3 to 4, the reverse of the
            // id 1 wrap below.
            if(transform.position.x<-12.35f)
            {
                transform.position = new Vector3(12.0f,Random.Range(-3f,4f),0);
            }
        }
        if(id==1)
        {
            transform.Translate(Vector3.right * 4.0f *Time.deltaTime);
            if(transform.position.x>12)
            {
                transform.position = new Vector3(-12.35f,Random.Range(-3f,4f),0);
            }
        }
    }

    /// <summary>
    /// Appends one character every 0.1 seconds; the 25-character line is complete after 24 waits,
    /// about 2.4 seconds, and changing time scales every step.
    /// </summary>
    IEnumerator typecredit()
    {
        dev.text = "D";
        yield return new WaitForSeconds(time);
        dev.text +="E";
        yield return new WaitForSeconds(time);
        dev.text +="V";
        yield return new WaitForSeconds(time);
        dev.text +="E";
        yield return new WaitForSeconds(time);
        dev.text +="L";
        yield return new WaitForSeconds(time);
        dev.text +="O";
        yield return new WaitForSeconds(time);
        dev.text +="P";
        yield return new WaitForSeconds(time);
        dev.text +="E";
        yield return new WaitForSeconds(time);
        dev.text +="D";
        yield return new WaitForSeconds(time);

        dev.text +=" ";
        yield return new WaitForSeconds(time);

        dev.text +="B";
        yield return new WaitForSeconds(time);
        dev.text +="Y";
        yield return new WaitForSeconds(time);
        dev.text +=" ";
        yield return new WaitForSeconds(time);
        dev.text +="-";
        yield return new WaitForSeconds(time);
        dev.text +=" ";
        yield return new WaitForSeconds(time);

        dev.text +="A";
        yield return new WaitForSeconds(time);
        dev.text +="L";
        yield return new WaitForSeconds(time);
        dev.text +="E";
        yield return new WaitForSeconds(time);
        dev.text +="X";
        yield return new WaitForSeconds(time);
        dev.text +=" ";
        yield return new WaitForSeconds(time);
        dev.text +="J";
        yield return new WaitForSeconds(time);
        dev.text +=" ";
        yield return new WaitForSeconds(time);
        dev.text +="D";
        yield return new WaitForSeconds(time);
        dev.text +="O";
        yield return new WaitForSeconds(time);
        dev.text +="E";
        yield return new WaitForSeconds(time);
    }

    /// <summary>
    /// Quits the application; the Unity editor ignores this call.
    /// </summary>
    public void cross()
    {
        Application.Quit();
    }
}
