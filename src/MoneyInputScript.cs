/*
 * Builds a money amount on a numeric keypad as a decimal string in inputField, using dotExists to
 * track whether a decimal point has been typed. The string is converted to an integer amount in
 * thousands.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoneyInputScript : MonoBehaviour {
	public TextMesh inputField;
	bool dotExists;
	static Dictionary<string, int> bc;
	void Start () {	}

	public void setup(){
		dotExists = false;
		inputField.text = "0";
	}

	public void setup(int money){
		if(money == 0){
			setup();
		}else{
			string inputString = StringFormatter.formatMoney(money);
			inputString = inputString.Substring(0, inputString.Length - 1);	// remove dollar mark
			dotExists = inputString.Contains(".");
			inputField.text = inputString;
		}
	}

	void Update () {
		switch(InputManager.clickedButton){
			case "MoneyInput_0Button":
				numberCicked("0");
				break;
			case "MoneyInput_1Button":
				numberCicked("1");
				break;
			case "MoneyInput_2Button":
				numberCicked("2");
				break;
			case "MoneyInput_3Button":
				numberCicked("3");
				break;
			case "MoneyInput_4Button":
				numberCicked("4");
				break;
			case "MoneyInput_5Button":
				numberCicked("5");
				break;
			case "MoneyInput_6Button":
				numberCicked("6");
				break;
			case "MoneyInput_7Button":
				numberCicked("7");
				break;
			case "MoneyInput_8Button":
				numberCicked("8");
				break;
			case "MoneyInput_9Button":
				numberCicked("9");
				break;
			case "MoneyInput_DotButton":
				InputManager.clickedButton = null;
				if(!dotExists){
					numberCicked(".");
				}
				break;
			case "MoneyInput_DeleteButton":
				deleteClicked();
				break;
		}
	}

	void numberCicked(string number){
		InputManager.clickedButton = null;
		SoundEffects.playSound(SoundEffects.instance.buttonClick2);
		try{
			// Caps entry: once the integer part reaches 4 characters, no more input is accepted,
			// dot included, and the fraction stops at 2 digits. Without a dot, Split yields one
			// part, index 1 throws, and the catch lets the input through.
			if(inputField.text.Split('.')[0].Length > 3){
				return;
			}
			if(inputField.text.Split('.')[1].Length >= 2){
				return;
			}
		}catch(System.Exception){
		}
		// A lone 0 is replaced by the first digit, but a dot is appended to it, giving 0.
		if(inputField.text == "0" && number != "."){
			inputField.text = number;
		}else{
			if(number == "."){
				if(dotExists){
					return;
				}else{
					dotExists = true;
				}
			}
			inputField.text = inputField.text + number;
		}
	}

	void deleteClicked(){
		InputManager.clickedButton = null;
		SoundEffects.playSound(SoundEffects.instance.buttonClick2);
		// Deleting the last remaining character falls back to 0 rather than an empty field.
		if(inputField.text.Length == 1){
			inputField.text = "0";
			dotExists = false;
			return;
		}else{
			string lastDigit = inputField.text.Substring(inputField.text.Length - 1, 1);
			if(lastDigit == "."){
				dotExists = false;

			}
			inputField.text = inputField.text.Substring(0, inputField.text.Length - 1);
		}
	}

	public int getInputMoney(){
		try{
			// Parsed with the invariant culture so the dot is the decimal separator; for example,
			// 12.5 gives 12500. Text that fails to parse yields 0.
			return Mathf.RoundToInt(float.Parse(inputField.text, System.Globalization.CultureInfo.InvariantCulture) * 1000);
		}catch(System.Exception){
			return 0;
		}
	}

	public string getInputString(){
		return inputField.text;
	}
}
