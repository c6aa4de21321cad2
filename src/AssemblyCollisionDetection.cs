using System.Collections.Generic;
using UnityEngine;

public class AssemblyCollisionDetection : MonoBehaviour
{
    public List<string> currentOrder;
    public List<string> workingOrder;
    Order order;

    string orderIngredients = "";
    // Start is called before the first frame update
    void Start()
    {
            order = new Order(currentOrder,workingOrder);
        Debug.Log("working");
    }

    // Update is called once per frame
    void Update()
    {
        //Checks if current order and working order are coorect
        if (Input.GetKeyDown("space"))
        {
            if (Order.CheckOrder(currentOrder, workingOrder))
            {
                Debug.Log("your order was good!");
            } else {
                Debug.Log("something wasn't right. try again.");
            }
        }
        if (Input.GetKeyDown(KeyCode.N))
        {
            // Both lists are cleared before the new order is built.
            Order.ResetOrder(currentOrder,workingOrder);
            Order.CreateOrder(currentOrder);
            orderIngredients = "";
            foreach (string ingr in currentOrder){
                // Names are joined with no separator, for the log only.
                orderIngredients += ingr;
            }
            Debug.Log("Your burger needs the following: " + orderIngredients);
        }

        //When you restart the level it resets the current order
        if (Input.GetKeyDown(KeyCode.R))
        {
            Order.ResetOrder(currentOrder, workingOrder);
            Debug.Log("Order reset!");
        }
    }
    //Removes ingredients from the working order
    void OnTriggerExit(Collider other)
    {
        // Names are lowercased on both enter and exit so an object removes the same entry it
        // added; Remove drops only the first match and does nothing if there is none.
        workingOrder.Remove(other.transform.name.ToLower());
        //Removes whatever object you drag into the collider from the list of working orders
        Debug.Log(other.transform.name+ "has exited");
        Debug.Log("The length of workingOrder is now: " + workingOrder.Count.ToString());
    }
    //Adds Ingredients to the working order
    void OnTriggerEnter(Collider other)
    {
        // Each entry event adds one item, so an object that enters twice is counted twice.
        workingOrder.Add(other.transform.name.ToLower());
        //Adds the game object that enters the collider to the working order
        Debug.Log(other.name + " has been added!");
        Debug.Log("The length of workingOrder is now: " + workingOrder.Count.ToString());
    }
}
