/*
 * Holds one store product's fields as strings, including the micros price amount.
 */
using UnityEngine;

public class GoogleProductTemplate  {

	public string SKU;
	public string price;
	public string title;
	public string description;
	public string priceAmountMicros;
	public string priceCurrencyCode;

}
