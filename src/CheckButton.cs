/*
 * Handles the order check button: compares the OrderHolder's current and working orders, and on a
 * match adds a point, refreshes the score, resets the order and redraws the order screen, on a
 * mismatch shows a failure message. Either way it shows a colored result for three seconds and
 * clears the food in bBox.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CheckButton : MonoBehaviour
{
    public GameManager gm;
    public CanvasGameScreen canvasGameScreen;
    public Text text;
    public GameObject bBox;
    Order order;
    OrderHolder orderHolder;
    private CanvasOrderScreen canvas;
    
    // Start is called before the first frame update
    void Start()
    {
        text.enabled = false;
        order = new Order();
        orderHolder = FindObjectOfType<OrderHolder>();
        canvasGameScreen = FindObjectOfType<CanvasGameScreen>();
        canvas = FindObjectOfType<CanvasOrderScreen>();
    }

    public void CheckOrderButton()
    {
        Debug.Log("Current: " + orderHolder.currentOrder + ", Working: " + orderHolder.workingOrder);
        
        if (Order.CheckOrder(orderHolder.currentOrder, orderHolder.workingOrder))
        {
            Debug.Log("your order was good!");
            gm.score += 1;
            canvasGameScreen.UpdateScore(gm.score);
            StartCoroutine(ShowTextForThreeSeconds(Color.green, "Order was good! :)"));
            // Reset runs before ShowOrderOnScreen so the display reads the order list after the
            // reset.
            Order.ResetOrder(orderHolder.currentOrder, orderHolder.workingOrder);
            canvas.ShowOrderOnScreen();
        } else {
            Debug.Log("something wasn't right. try again.");
            StartCoroutine(ShowTextForThreeSeconds(Color.red, "Order was not good :( try again."));
        }
         Debug.Log("Button Pressed");
        
        bBox.GetComponent<CollisionDetection>().DeleteAllFood();
     }

    IEnumerator ShowTextForThreeSeconds(Color textColor, string resultText)
    {
        text.color = textColor;
        text.text = resultText;
        text.enabled = true;

        // A second press within three seconds still lets this earlier coroutine hide the text at
        // its own deadline.
        yield return new WaitForSeconds(3);

        text.enabled = false;
    }
}
