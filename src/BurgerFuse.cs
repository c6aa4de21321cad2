/*
 * Gathers the scene objects named in the OrderHolder's working order and parents them under a new
 * empty GameObject called Burger, all once in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class BurgerFuse : MonoBehaviour
{
    public Transform[] ingredientTransforms;
    // Start is called before the first frame update
    void Start()
    {
        List<string> workingOrder = FindObjectOfType<OrderHolder>().workingOrder;
        // Slot i receives the object for workingOrder[i], so the array needs at least as many
        // slots as the working order; an unmatched name leaves its slot unchanged.
        for (int i = 0; i < workingOrder.Count; i++)
        {
            string ingredientName = workingOrder[i];
            Transform ingredientTransform = GetIngredientTransform(ingredientName);
            if (ingredientTransform != null)
            {
                ingredientTransforms[i] = ingredientTransform;
            }
            else
            {
                Debug.LogError("Could not find transform for ingredient: " + ingredientName);
            }
        }

        GameObject burger = new GameObject("Burger");
       
        foreach (Transform ingredientTransform in ingredientTransforms)
        {
            if (ingredientTransform != null)
            {
                ingredientTransform.SetParent(burger.transform);
            }
        }
    }


/// <summary>
/// Returns null when no active object has that name; the caller then logs an error.
/// </summary>
Transform GetIngredientTransform(string ingredientName)
{
    // code to find and return the transform associated with the ingredient name
    GameObject ingredientObject = GameObject.Find(ingredientName);
    if (ingredientObject != null)
    {
        return ingredientObject.transform;
    }
    
    return null;
}

}
