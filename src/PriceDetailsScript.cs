/*
 * Fills a set of optional price labels from a LandScript, writing each formatted value only into
 * labels that are assigned.
 */
using UnityEngine;

public class PriceDetailsScript : MonoBehaviour {

	public TextMesh price;
	public TextMesh mortgageValue;
	public TextMesh housePrice;
	public TextMesh normalRent;
	public TextMesh monopolyRent;
	public TextMesh[] houseRents;
	public TextMesh hotelRent;

	public void setup(LandScript land){
		if (price != null) {
			price.text = StringFormatter.formatMoney(land.price);
		}
		if (mortgageValue != null) {
			mortgageValue.text = StringFormatter.formatMoney(land.getMortgageValue());
		}
		if (housePrice != null) {
			housePrice.text = StringFormatter.formatMoney(land.housePrice);
		}
		if (normalRent != null) {
			normalRent.text = StringFormatter.formatMoney(land.rent);
		}
		if (monopolyRent != null) {
			// Shown as twice the base rent; for example, 50 becomes 100.
			monopolyRent.text = StringFormatter.formatMoney(land.rent * 2);
		}
		// House and hotel rows are filled only when there are exactly four house labels and five
		// land values. Value 4 goes to the hotel label.
		if (houseRents.Length == 4  &&  land.houseRents.Length == 5) {
			for (int i = 0; i < 4; i++) {
				if(houseRents[i] != null){
					houseRents[i].text = StringFormatter.formatMoney(land.houseRents[i]);
				}
			}
			if(hotelRent != null){
				hotelRent.text = StringFormatter.formatMoney(land.houseRents[4]);
			}
		}
	}
}
