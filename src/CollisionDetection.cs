using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// Sits on the plate's trigger and keeps orderHolder.workingOrder in step with the food resting on
/// it. N makes a new order, R clears both lists, and C compares them.
/// </summary>
public class CollisionDetection : MonoBehaviour
{
    // Variables 
    string orderIngredients = "";
    private OrderHolder orderHolder;
    private Order order;
    private CanvasOrderScreen canvas;

    void Start()
    {
        //finds order screen and sets order
        canvas = FindObjectOfType<CanvasOrderScreen>();
        order = new Order();
        orderHolder = FindObjectOfType<OrderHolder>();
    }

    void Update()
    {
        // Assigns a new order when n is pressed
        if (Input.GetKeyDown(KeyCode.N))
        {
            // CreateOrder only appends to the list, so the old order must be cleared first or the
            // new items would follow the old ones.
            Order.ResetOrder(orderHolder.currentOrder, orderHolder.workingOrder);
            Order.CreateOrder(orderHolder.currentOrder);
            foreach (string ingredient in orderHolder.currentOrder)
            {
                // Names are joined with no separator, e.g. "bottombunpattycheesetopbun".
                orderIngredients += ingredient;
            }
            Debug.Log("You need the following: " + orderIngredients);
            // The field outlives this call, so it is emptied to keep the next log from repeating
            // these names.
            orderIngredients = "";
            canvas.ShowOrderOnScreen();
        }
        // Resets order when r is pressed
        if (Input.GetKeyDown(KeyCode.R))
        {
            Order.ResetOrder(orderHolder.currentOrder, orderHolder.workingOrder);
            Debug.Log("Order reset!");
            canvas.ShowOrderOnScreen();
        }
        // Check Order
        if (Input.GetKeyDown(KeyCode.C))
        {
            // The match result and its details are logged inside CheckOrder.
            Order.CheckOrder(orderHolder.currentOrder, orderHolder.workingOrder);
            Debug.Log("Check the order");
        }
    }

    // Creates a new order when clicked
    public void CreateNewOrderByButton()
    {
        Order.ResetOrder(orderHolder.currentOrder, orderHolder.workingOrder);
        Order.CreateOrder(orderHolder.currentOrder);
        foreach (string ingredient in orderHolder.currentOrder)
        {
            orderIngredients += ingredient;
        }
        Debug.Log("You need the following: " + orderIngredients);
        orderIngredients = "";
        canvas.ShowOrderOnScreen();
    }

    // Clean up ingredient name to remove "_" 
    public string CleanupIngredientString(string ingredient)
    {
        // "Tomato_Slice" gives "tomato". A name with no '_' comes back whole and lowercased.
        string[] parts = ingredient.Split('_');
        return parts[0].ToLower();
    }

    /// <summary>
    /// Each ingredient is found from its lowercased parent's name, and the first matching branch
    /// wins. An object with no parent leaves parentName empty, so only the patty branch can match
    /// it.
    /// </summary>
    private void OnTriggerEnter(Collider collision)
    {
        string parentName = "";

        if (collision.transform.parent != null)
        {
            parentName = collision.transform.parent.name.ToLower();
        }

        if (collision.CompareTag("PreparedFood"))
        {
            if (parentName.Contains("cheese")) // this checks the name of the food. If the food in the collider is correct, it adds it to the Order.
            {
                // Items are appended in arrival order, and CheckOrder compares that order, so the
                // stacking sequence matters.
                orderHolder.workingOrder.Add("cheese");
                Debug.Log("added cheese");
            }
            else if (parentName.Contains("onion"))
            {
                orderHolder.workingOrder.Add("onion");
                Debug.Log("added onion");
            }
            else if (parentName.Contains("pickle"))
            {
                orderHolder.workingOrder.Add("pickle");
                Debug.Log("added pickle");
            }
            else if (parentName.Contains("lettuce"))
            {
                orderHolder.workingOrder.Add("lettuce");
                Debug.Log("added lettuce");
            }
            else if (collision.name.Contains("patty_cooked")) // some names say the word "NormalPatty_Controller" - this makes sure the right patty is added to the order.
            {
                Debug.Log("name is " + collision.name);
                orderHolder.workingOrder.Add("patty");
                Debug.Log("added patty");
            }
            else if (parentName.Contains("tomato"))
            {
                orderHolder.workingOrder.Add("tomato");
                Debug.Log("added tomato");
            }
            else if (parentName.Contains("bun_bottom"))
            {
                orderHolder.workingOrder.Add("bottombun");
                Debug.Log("added bottombun");
            }
            else if (parentName.Contains("bun_top"))
            {
                orderHolder.workingOrder.Add("topbun");
                Debug.Log("added topbun");
            }


        }
    }

    /// <summary>
    /// Mirrors OnTriggerEnter. List.Remove drops only the first equal entry and does nothing if
    /// none exists, so two cheeses on the plate and one leaving keeps one.
    /// </summary>
    private void OnTriggerExit(Collider collision)
    {
        string parentName = "";

        if (collision.transform.parent != null)
        {
            parentName = collision.transform.parent.name.ToLower();
        }

        if (collision.CompareTag("PreparedFood"))
        {
            if (parentName.Contains("cheese")) // this checks the name of the food. If the food in the collider is correct, it removes it from the Order.
            {
                orderHolder.workingOrder.Remove("cheese");
                Debug.Log("removed cheese");
            }
            else if (parentName.Contains("onion"))
            {
                orderHolder.workingOrder.Remove("onion");
                Debug.Log("removed onion");
            }
            else if (parentName.Contains("pickle"))
            {
                orderHolder.workingOrder.Remove("pickle");
                Debug.Log("removed pickle");
            }
            else if (parentName.Contains("lettuce"))
            {
                orderHolder.workingOrder.Remove("lettuce");
                Debug.Log("removed lettuce");
            }
            else if (collision.name.Contains("patty_cooked")) // some names say the word "NormalPatty_Controller" - this makes sure the right patty is removed from the order.
            {
                Debug.Log("name is " + collision.name);
                orderHolder.workingOrder.Remove("patty");
                Debug.Log("removed patty");
            }
            else if (parentName.Contains("tomato"))
            {
                orderHolder.workingOrder.Remove("tomato");
                Debug.Log("removed tomato");
            }
            else if (parentName.Contains("bun_bottom"))
            {
                orderHolder.workingOrder.Remove("bottombun");
                Debug.Log("removed bottombun");
            }
            else if (parentName.Contains("bun_top"))
            {
                orderHolder.workingOrder.Remove("topbun");
                Debug.Log("removed topbun");
            }
        }
    }

    // Delete food button code
    public void DeleteAllFood()
    {
        // OverlapBox takes half-sizes, and bounds.extents already are half the capsule's world
        // bounding box.
        Collider[] colliders = Physics.OverlapBox(GetComponent<CapsuleCollider>().bounds.center, GetComponent<CapsuleCollider>().bounds.extents, transform.rotation);
        foreach (var col in colliders)
        {
            if (col.gameObject.CompareTag("PreparedFood"))
            {
                // Destroyed after one second, not at once.
                Destroy(col.gameObject, 1); // Destroy object but add delay
            }
        }
        // Destroyed food sends no exit, so the working order is emptied with the plate.
        orderHolder.workingOrder.Clear();
    }
}
