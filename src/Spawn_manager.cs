/*
 * Runs a round by starting timed coroutines that spawn apples, bombs, eagles and mushrooms while
 * the player exists. It also plays the pickup and explosion sounds that other scripts request.
 * Each frame it shows the score, saves a new high score to PlayerPrefs and mirrors the player's
 * lives in three heart icons. When the player reports game over, it reveals the buttons and the
 * high score and blinks the game-over text; once the player is gone, holding R reloads scene 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



public class Spawn_manager : MonoBehaviour
{

    [SerializeField] private Button b1;
    [SerializeField] private Button b2;

    [SerializeField] private AudioClip coin;
    [SerializeField] private AudioClip mushi;
    [SerializeField] private AudioClip explode;
    private AudioSource audioSource;

    [SerializeField] Text scoring;
    [SerializeField] Text over;

    [SerializeField] Text hh;
    [SerializeField] Text rr;


    [SerializeField] GameObject[] hearts;
    [SerializeField]GameObject[] eagle;

    Player player;
    [SerializeField]GameObject apple;
    [SerializeField]GameObject bomb;
    [SerializeField]GameObject mushroom;
    [SerializeField]private float waiting;
    int id;
    int jaan;
    float score;

    float highscore;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // The saved high score carries over between sessions and reads as 0 when none is stored
        // yet.
        highscore=PlayerPrefs.GetFloat("highscore",0);
        player = GameObject.Find("Player").GetComponent<Player>();
        StartCoroutine(apple_spawn());
        StartCoroutine(bombspawn());
        StartCoroutine(eaglespawn());
        StartCoroutine(mushrooms());
    }

    public void applecollected()
    {
        audioSource.clip = coin;
        audioSource.Play();
    }

    public void mushic()
    {
        audioSource.clip = mushi;
        audioSource.Play();
    }

    public void explosion()
    {
        audioSource.clip = explode;
        audioSource.Play();
    }
    // Update is called once per frame
    void Update()
    {   
        // Unity's overloaded == reports a destroyed Player as null, so restarting only works after
        // the game has ended.
        if(player==null && Input.GetKey(KeyCode.R))
        {
            SceneManager.LoadScene(1);
        }

        if(score>highscore)
        {
            highscore = score;
            PlayerPrefs.SetFloat("highscore",highscore);
        }

        scoring.text = ""+score;

        jaan = player.lifeleft();

        // Expects at least three heart objects; a life value outside 0 to 3 leaves the hearts as
        // they were.
        if(jaan==3)
        {
            hearts[0].SetActive(true);
            hearts[1].SetActive(true);
            hearts[2].SetActive(true);
        }

        if(jaan==2)
        {
            hearts[0].SetActive(true);
            hearts[1].SetActive(true);
            hearts[2].SetActive(false);
        }

        if(jaan==1)
        {
            hearts[0].SetActive(true);
            hearts[1].SetActive(false);
            hearts[2].SetActive(false);
        }

        if(jaan==0)
        {
            hearts[0].SetActive(false);
            hearts[1].SetActive(false);
            hearts[2].SetActive(false);
        }
    }

    IEnumerator mushrooms()
    {
        while(player!=null)
        {
            // Integer Range excludes the upper bound, so mushrooms arrive every 16 to 35 seconds.
            yield return new WaitForSeconds(Random.Range(16,36));
            // Spawned items appear at this object's position, but applebomb.Start then moves them
            // to a random x at the top.
            Instantiate(mushroom,transform.position,Quaternion.identity);
        }
    }
    IEnumerator apple_spawn()
    {
        // Apples spawn at once and then every waiting seconds; the other spawners wait before
        // their first item.
        while(player!=null)
        {
            Instantiate(apple,transform.position,Quaternion.identity);
            yield return new WaitForSeconds(waiting);
        }
    }

    IEnumerator bombspawn()
    {
        while(player!=null)
        {
            yield return new WaitForSeconds(10);
            Instantiate(bomb,transform.position,Quaternion.identity);
        }
    }

    IEnumerator eaglespawn()
    {
        while(player!=null)
        {
            yield return new WaitForSeconds(15);
            // id starts at 0, so the first eagle always uses eagle[0]; later picks are 0 or 1 at
            // random.
            Instantiate(eagle[id],transform.position,Quaternion.identity);
            id=Random.Range(0,2);
        }
    }

    public void scoreupdater(float x)
    {
        score += x;
    }

    IEnumerator gameover()
    {   
        // Blinks forever on a 1 second cycle; nothing here stops it.
        while(true)
        {
            over.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            over.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);
        }
    }

    public void gameoverf()
    {
        b1.gameObject.SetActive(true);
        b2.gameObject.SetActive(true);
        highspace();
        StartCoroutine(gameover());
    }

    void highspace()
    {
        hh.gameObject.SetActive(true);
        rr.gameObject.SetActive(true);

        string d = highscore.ToString();

        hh.text="H i g h   S c o r e   -   ";
        // Puts two spaces after each character, so a high score of 120 becomes "1  2  0  ".
        for(int i=0; i<d.Length;i++)
        {
            hh.text += d[i].ToString();
            hh.text +="  ";
        }
    }

    public void checker()
    {
            Application.Quit();
    }
}
