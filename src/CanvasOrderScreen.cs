using UnityEngine;
using TMPro;

public class CanvasOrderScreen : MonoBehaviour
{
    public TextMeshProUGUI orderText;
    private Order order;
    private OrderHolder orderHolder;

    private void Start()
    {
        order = new Order();
        orderHolder = FindObjectOfType<OrderHolder>();
    }
    public void ShowOrderOnScreen()
    {
        string orderString = "";
        foreach (string str in orderHolder.currentOrder)
        {
            // One ingredient per line.
            orderString += str + "\n";
        }
       // Each pattern includes the newline, so every bun and patty line is removed from the
       // display.
        orderText.text = orderString.Replace("bottombun\n", "")
            .Replace("patty\n", "")
            .Replace("topbun\n", "");
    }
}
