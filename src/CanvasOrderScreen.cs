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
       string orderString2= orderString.Replace("bottombun\n", "");
        string orderString3 = orderString2.Replace("patty\n", "");
        string orderString4 = orderString3.Replace("topbun\n", "");
        orderText.text = orderString4;
    }
}
