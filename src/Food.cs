/*
 * Serializable data records for a recipe (cost, active and locked flags, icon, scene object) and
 * the ingredients it needs.
 */
using System;
using UnityEngine;

[Serializable]
public class Recipe
{
    public string name;

    public int cost;
    public GameObject gameObject;
    public bool active;
    public bool locked;
    public Sprite icon;
    public Ingredient[] ingredients;
}

[Serializable]
public class Ingredient
{
    public string name;

    public int amount;
    public int price;
    public Sprite icon;
}
