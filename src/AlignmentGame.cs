/*
 * Runs a timed drag-and-swap puzzle in which the planets start at their correct screen slots, get
 * shuffled, and the player swaps them back. Awake records each planet's starting slot as its
 * answer, and StartGame shuffles the slots and starts the clock. Update then handles dragging,
 * eases settled planets toward their slots, and swaps slots on release. UpdateChecks shows a check
 * mark on each planet back in its answer slot, and checked planets can no longer be picked or
 * swapped. When all ten are checked, the end prompt shows the elapsed time.
 */
using UnityEngine;
using System.Collections.Generic;
public class AlignmentGame : MonoBehaviour {
    public GameObject startPrompt, endPrompt;
    public UILabel endTime;
    public List<PositionByScreen> planets;
    /// <summary>
    /// Answer slot per planet index, as [index, 0] for the X fraction and [index, 1] for the Y
    /// fraction.
    /// </summary>
    private float[,] correctPositions;
    public AudioClip pop, cheer;
    /// <summary>
    /// Highest count of correct planets reached so far, so the pop sound plays only when a release
    /// raises it.
    /// </summary>
    private int lastCorrect;
    private Vector3 lastMousePosition = Vector3.zero;
    /// <summary>
    /// A value of -1 means the game has not started, and Update does nothing until StartGame sets
    /// it to 0.
    /// </summary>
    private float elapsedTime = -1;
    void Awake() {
        // Only the first ten planets are recorded, so the list needs at least ten entries.
        correctPositions = new float[10,2];
        for(int i = 0; i < 10;i++) {
            correctPositions[i,0] = planets[i].positionByX;
            correctPositions[i,1] = planets[i].positionByY;
        }
    }
    void OnEnable() {
        startPrompt.SetActive(true);
        endPrompt.SetActive(false);
        elapsedTime = -1;
    }
    void Update() {
        // Before StartGame the whole update is skipped, so no input is handled.
        if(elapsedTime == -1) {
            return;
        }

        // The clock stops once the end prompt shows.
        if(!endPrompt.activeSelf)
            elapsedTime += Time.deltaTime;
        if(Input.GetMouseButtonDown(0)) {
            var rays = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(Input.mousePosition));
            foreach(var a in rays) {
                var component = a.collider.gameObject.GetComponent<PositionByScreen>();
                // Only unchecked planets in the list can be picked up, and clearing setX marks a
                // planet as being dragged.
                if(component != null && planets.Contains(component) && !component.transform.Find("check").gameObject.activeSelf) {
                    component.setX = false;
                    component.setY = false;
                    lastMousePosition = Input.mousePosition;
                }
            }
        }

        if(Input.GetMouseButton(0)) {
            foreach(var a in planets) {
                if(!a.setX) {
                    Vector3 newPosition = Input.mousePosition;
                    // The mouse delta in pixels is scaled by 800/Screen.height into the local
                    // units that the slot targets below also use.
                    Vector3 planetNewPosition = a.transform.localPosition + (newPosition - lastMousePosition) * 800/Screen.height;
                    planetNewPosition.z = -150;
                    a.transform.localPosition = planetNewPosition;
                    // The last mouse position moves on once per dragged planet, so the next
                    // frame's delta starts from here.
                    lastMousePosition = newPosition;
                }
            }
        }
        // Slots are stored as screen fractions. For example, on a 1600x900 screen a positionByX of
        // 0.25 gives 400 pixels, times 800/900, which is about 355.6 units.
        float ratio = 800f/Screen.height;
        foreach(var a in planets) {
            if(a.setX) {
                Vector3 toPos = Vector3.zero;
                toPos.x = Screen.width * a.positionByX;
                toPos.y = Screen.height  * a.positionByY;
                toPos.z = 0;
                toPos *= ratio;
                // Lerping by 0.5 halves the remaining distance each frame, so a settled planet
                // eases into its slot rather than jumping.
                a.transform.localPosition = Vector3.Lerp(a.transform.localPosition, toPos, 0.5f);
            }
        }

        // Once the end prompt shows, a release checks nothing more.
        if(Input.GetMouseButtonUp(0) && !endPrompt.activeSelf) {
            PositionByScreen mainPlanet = null;
            // If more than one planet is being dragged, the last one in the list is the one
            // released.
            foreach(var a in planets) {
                if(!a.setX)
                    mainPlanet = a;
            }
            if(mainPlanet != null) {
                float closest = 9999;
                Vector3 screenPoint = UICamera.mainCamera.WorldToScreenPoint(mainPlanet.transform.position);
                PositionByScreen componentToSwitch = null;
                var ray = UICamera.mainCamera.ScreenPointToRay(screenPoint);
                // The ray goes from the camera through the dragged planet's screen point, and the
                // sphere radius 3/(2*8) is 0.1875.
                var rays = Physics.SphereCastAll(ray, 3f/(2*8));
                foreach(var a in rays) {
                    var component = a.collider.gameObject.GetComponent<PositionByScreen>();
                    if(component == null)
                        continue;
                    if(!planets.Contains(component))
                        continue;
                    if(component.transform.Find("check").gameObject.activeSelf)
                        continue;
                    if(component == mainPlanet)
                        continue;
                    // Among the hits that pass the filters, the one whose world position is
                    // nearest the dragged planet is kept.
                    if(componentToSwitch != null) {
                        float distance = Vector3.Distance(component.transform.position, mainPlanet.transform.position);
                        if(distance < closest) {
                            componentToSwitch = component;
                            closest = distance;
                        }
                    } else {
                        componentToSwitch = component;
                        closest = Vector3.Distance(component.transform.position, mainPlanet.transform.position);
                    }
                }
                // Only the slots are swapped. Both planets then glide to their new slots once setX
                // is set true below.
                if(componentToSwitch != null && !mainPlanet.transform.Find("check").gameObject.activeSelf && !componentToSwitch.transform.Find("check").gameObject.activeSelf) {
                    float tempX = mainPlanet.positionByX;
                    float tempY = mainPlanet.positionByY;
                    mainPlanet.positionByX = componentToSwitch.positionByX;
                    mainPlanet.positionByY = componentToSwitch.positionByY;
                    componentToSwitch.positionByX = tempX;
                    componentToSwitch.positionByY = tempY;
                }
            }
            // Every planet is released here, including those that found no swap partner, so they
            // ease back to their own slots.
            foreach(var a in planets) {
                a.setX = true;
                a.setY = true;
            }

            if(checkForEnd()) {
                GetComponent<AudioSource>().clip = cheer;
                GetComponent<AudioSource>().Play();
                endPrompt.SetActive(true);

                // The time is shown as minutes and two-digit seconds, so an elapsed time of 125.7
                // seconds gives 2 and 5 and displays as 2:05.
                endTime.text = string.Format("{0:0.}:{1:00.}",(int)(elapsedTime/60),(int)elapsedTime%60);
            } else {
                int corrects = UpdateChecks();
                // A release that lowers or keeps the correct count plays nothing.
                if(corrects > lastCorrect) {
                    lastCorrect = corrects;
                    GetComponent<AudioSource>().clip = pop;
                    GetComponent<AudioSource>().Play();
                }
            }
        }
    }

    public void StartGame() {
        ShufflePlanets();
        // Refreshes the check marks for the shuffled layout before play starts.
        checkForEnd();
        elapsedTime = 0;
        lastCorrect =0;
        startPrompt.SetActive(false);
        endPrompt.SetActive(false);
    }

    private void ShufflePlanets() {
        // Shuffling repeats in rounds of 100 random swaps until no planet sits in its answer slot.
        while(UpdateChecks() != 0) {
            for(int i = 0; i < 100; i++) {
                List<int> ints = new List<int>();
                for(int j = 0; j < planets.Count; j++) {
                    ints.Add(j);
                }
                int x = ints[Random.Range(0,ints.Count)];
                // The list holds 0..n-1 in order, so removing at index x removes the value x, and
                // y always differs from x.
                ints.RemoveAt(x);
                int y = ints[Random.Range(0,ints.Count)];

                float tempX = planets[x].positionByX;
                float tempY = planets[x].positionByY;
                planets[x].positionByX = planets[y].positionByX;
                planets[x].positionByY = planets[y].positionByY;

                planets[y].positionByX = tempX;
                planets[y].positionByY = tempY;
            }
        }
    }

    private int UpdateChecks() {
        int corrects = 0;
        for(int i = 0; i < 10; i++) {
            // Exact float equality holds because slot values are only ever copied between planets
            // and never recomputed.
            bool correctX = planets[i].positionByX == correctPositions[i,0];
            bool correctY = planets[i].positionByY == correctPositions[i,1];
            if(correctX && correctY) {
                planets[i].transform.Find("check").gameObject.SetActive(true);
                corrects ++;
            } else {
                planets[i].transform.Find("check").gameObject.SetActive(false);
            }
        }
        return corrects;
    }

    private bool checkForEnd() {
        // The game is won when all ten recorded planets are in their answer slots.
        return UpdateChecks() == 10;
    }
}
