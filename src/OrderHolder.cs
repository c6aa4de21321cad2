/*
 * Holds the shared currentOrder and workingOrder lists; Start wraps the same references in an
 * Order.
 */
using UnityEngine;
using System.Collections.Generic;

public class OrderHolder : MonoBehaviour
{
    public List<string> currentOrder;
    public List<string> workingOrder;

    private Order order;

    void Start()
    {
        order = new Order(currentOrder, workingOrder);
    }
}
