/*
 * Builds random burger orders as lists of ingredient names and checks a built burger against one
 * by comparing both lists joined into strings; the operations are static and work on lists passed
 * in.
 */
using System.Collections.Generic;
using UnityEngine;


public class Order
{
    public List<string> currentOrder;
    public List<string> workingOrder;
    public static List<string> Toppings;


    static Order()
    {
        Toppings = new List<string>();
        Toppings.Add("cheese");
        Toppings.Add("pickle");
        Toppings.Add("onion");
        Toppings.Add("tomato");
    }

    public Order()
    {
    }

    public Order(List<string> currentOrder, List<string> workingOrder)
    {
        this.currentOrder = currentOrder;
        this.workingOrder = workingOrder;
    }

    // Creates a llist of items for the order slate
    public static void CreateOrder(List<string> currentOrder)
    {
        // Appends without clearing, so callers run ResetOrder first. rnd.Next(100) gives 0 to 99
        // and 31 to 99 pass, so each topping has a 69 percent chance, placed in Toppings order
        // between bottombun, patty and topbun.
        System.Random rnd = new System.Random();

        currentOrder.Add("bottombun");
        currentOrder.Add("patty");

        foreach (var topping in Toppings)
        {
            if (rnd.Next(100) > 30)
            {
                currentOrder.Add(topping);
            }

        }

        currentOrder.Add("topbun");

    }

    // Reset the order
    public static void ResetOrder(List<string> currentOrder, List<string> workingOrder)
    {

        currentOrder.Clear();

        workingOrder.Clear();
        Debug.Log("order has been reset");
    }

    // Checks the order strings
    public static bool CheckOrder(List<string> currentOrder, List<string> workingOrder)
    {

        string workingOrderString = "";
        string orderString = "";

        // Joining makes order matter: ["bottombun","patty","topbun"] becomes
        // "bottombunpattytopbun", and the same items in another sequence do not match.
        foreach (var order in currentOrder)
        {
            orderString += order;
        }

        foreach (var working in workingOrder)
        {
            workingOrderString += working;
        }

        // checks if there is any sort of item in the list
        if (string.IsNullOrEmpty(orderString) && string.IsNullOrEmpty(workingOrderString))
        {
            // Two empty lists count as a mismatch; one empty list fails the comparison below.
            return false;
        }

        Debug.Log("Current order string is : " + orderString );
        Debug.Log("Working order string is : " + workingOrderString);

        bool isMatch = orderString == workingOrderString;
        Debug.Log(isMatch);

        if (isMatch == false)
        {
            return false;
        }

        return true;
    }

}
