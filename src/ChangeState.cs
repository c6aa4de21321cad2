/*
 * Every two seconds swaps the state object this patty is parented to for the next prefab in
 * stateArray, cycling after the last.
 */
using UnityEngine;

public class ChangeState : MonoBehaviour
{
    public GameObject[] stateArray;
    public float time;
    int count;
    public GameObject stateObj;
    public GameObject pattyObj;
    public Transform currentTransform;
    // Start is called before the first frame update
    void Start()
    {
        count = 0;
        stateObj = Instantiate(stateArray[count], transform.position, Quaternion.identity);
        pattyObj = this.gameObject;
        pattyObj.transform.parent = stateObj.transform;
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        if (time >= 2)
        {
            StateSet();
            time = 0;
        }
    }

    public void StateSet()
    {
        // Detaching first keeps the patty from being destroyed with its old parent.
        pattyObj.transform.parent = null;
        Destroy(stateObj);
        count++;
        stateObj = Instantiate(stateArray[count], transform.position, Quaternion.identity);
        pattyObj.transform.parent = stateObj.transform;
        if (count == stateArray.Length - 1)
        {
            // With three states, count goes 1, 2, then -1, so the next increment picks index 0.
            count = -1;
        }
    }
}
