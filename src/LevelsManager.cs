/*
 * Runs a level's parking tasks in order. currentParkings indexes parkingColliders, instructions
 * and levelCars in step, and LevelCollider raises it as spots are reached. When it reaches the
 * number of spots, General.levelcomplete is set. A countdown shown as mm:ss sets General.gameover
 * at 0.
 */
using UnityEngine;

public class LevelsManager : MonoBehaviour
{
    public float levelTimer;
    public UILabel instructionsLabel;
    public UILabel timerLabel;
    public GameObject vehicleCamera;
    public GameObject machineCamera;
    public TweenAlpha vehicleControls;
    public TweenAlpha machineControls;

    public VehicleCamera vCamera;

    public string[] instructions;
    public GameObject[] parkingColliders;

    public GameObject[] levelCars;

    public static int currentParkings;

    public bool parking;
    string minutes;
    string seconds;
    // Use this for initialization
    void Start()
    {
        // Static, so it must be reset on every level load.
        currentParkings = 0;
        if (parking == true)
        {
            vehicleCamera.SetActive(true);
            vehicleControls.PlayForward();
        }
        else
        {
            machineCamera.SetActive(true);
            machineControls.PlayForward();
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Checked before the indexing below; once the count equals the length, the arrays are no
        // longer indexed.
        if (currentParkings == parkingColliders.Length)
        {
            General.levelcomplete = true;
        }
        levelTimer -= Time.deltaTime;
        // For example, 125.4 seconds shows as 02:05.
        minutes = Mathf.Floor(levelTimer / 60).ToString("00");
        seconds = (levelTimer % 60).ToString("00");

        timerLabel.text = minutes + ":" + seconds;

        if (levelTimer <= 0)
        {
            General.gameover = true;
        }

        if (currentParkings < parkingColliders.Length)
        {
            parkingColliders[currentParkings].SetActive(true);
            instructionsLabel.text = instructions[currentParkings];

            // A null car entry skips retargeting the camera and enabling a car.
            if (levelCars[currentParkings])
            {

                vCamera.target = levelCars[currentParkings].transform;
                levelCars[currentParkings].GetComponent<CarController>().enabled = true;
            }
        }
    }
}
