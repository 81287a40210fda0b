/*
 * Publishes itself as a static instance holding two customer-related scene transforms.
 */
using UnityEngine;

public class CustomerManager : MonoBehaviour
{
	public static CustomerManager instance;

	public Transform customerBuyPositionTransform;

	public Transform buyObjectsPositionTransform;

	private void Awake()
	{
		instance = this;
	}
}
