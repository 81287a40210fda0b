/*
 * Serializable record pairing a worker type with its daily cost and scene object.
 */
using System;
using UnityEngine;

[System.Serializable]
public class RestaurantWorker
{
    public RestaurantWorkerType restaurantWorkerType;
    public int dailyCost;
    public GameObject gameObject;
}
