/*
 * Holds the fixed data of the board as one array indexed by square id. GameScene copies each row
 * into that square's LandScript when it builds the board. isOwnable answers from the same array
 * whether a square can be bought.
 */
using UnityEngine;

/// <summary>
/// The 40 board squares in board order, one row a square: type, group (0-7, -1 for none), English
/// title, price, rent, house price, the five house rents (the fifth is the hotel), tax and bonus.
/// </summary>
public static class BoardTable
{
	/// <summary>
	/// One row of the table. It is a value type, so reading squares[id] into a local copies the
	/// fields, but houseRents still refers to the same array.
	/// </summary>
	public struct Square
	{
		public LandScript.LandType type;
		public int group;
		public string title;
		public int price, rent, housePrice;
		/// <summary>
		/// Each Land row has exactly five entries, for one to four houses and then the hotel. Every
		/// other row holds the shared empty array none, never null.
		/// </summary>
		public int[] houseRents;
		/// <summary>
		/// Only the two tax squares and Jail carry a tax, and only Parking carries a bonus; every
		/// other row holds 0 in both.
		/// </summary>
		public int tax, bonus;

		/// <summary>
		/// The arguments follow the field order one to one, so a row in squares reads left to right
		/// as the fields above.
		/// </summary>
		public Square(LandScript.LandType type, int group, string title, int price, int rent, int housePrice, int[] houseRents, int tax, int bonus)
		{
			this.type = type;
			this.group = group;
			this.title = title;
			this.price = price;
			this.rent = rent;
			this.housePrice = housePrice;
			this.houseRents = houseRents;
			this.tax = tax;
			this.bonus = bonus;
		}
	}

	/// <summary>
	/// Shorthand that keeps the 22 plain land rows short; every other type is written out in full.
	/// </summary>
	const LandScript.LandType L = LandScript.LandType.Land;
	/// <summary>
	/// One empty array shared by every row without house rents, so those rows allocate nothing.
	/// </summary>
	static readonly int[] none = new int[0];

	/// <summary>
	/// The index is the square id: 0 at Start, running round the board to 39, with groups 0-7 in
	/// board order. For example, squares[1] is Nepal in group 0: price 600, base rent 40, house
	/// price 500, and houseRents[4] = 2900 is its rent with a hotel.
	/// </summary>
	public static readonly Square[] squares = {
		new Square(LandScript.LandType.Start, -1, "Start", 0, 0, 0, none, 0, 0),
		new Square(L, 0, "Nepal", 600, 40, 500, new[] { 200, 600, 1700, 2300, 2900 }, 0, 0),
		new Square(LandScript.LandType.Chest, -1, "Chest", 0, 0, 0, none, 0, 0),
		new Square(L, 0, "Bolivia", 600, 50, 500, new[] { 250, 750, 2100, 2900, 3600 }, 0, 0),
		new Square(LandScript.LandType.Tax, -1, "Income Tax", 0, 0, 0, none, 2000, 0),
		new Square(LandScript.LandType.Transport, -1, "Railways", 2000, 250, 0, none, 0, 0),
		new Square(L, 1, "Kenya", 1000, 60, 500, new[] { 300, 900, 2500, 3500, 4300 }, 0, 0),
		new Square(LandScript.LandType.Chance, -1, "Chance", 0, 0, 0, none, 0, 0),
		new Square(L, 1, "Peru", 1000, 60, 500, new[] { 300, 900, 2500, 3500, 4300 }, 0, 0),
		new Square(L, 1, "Vietnam", 1200, 80, 500, new[] { 400, 1200, 3400, 4600, 5800 }, 0, 0),
		new Square(LandScript.LandType.Jail, -1, "Jail", 0, 0, 0, none, 500, 0),
		new Square(L, 2, "Brazil", 1400, 100, 1000, new[] { 500, 1500, 4200, 5800, 7200 }, 0, 0),
		new Square(LandScript.LandType.Company, -1, "Oil Company", 1500, 40, 0, none, 0, 0),
		new Square(L, 2, "Mexico", 1400, 100, 1000, new[] { 500, 1500, 4200, 5800, 7200 }, 0, 0),
		new Square(L, 2, "Argentina", 1600, 120, 1000, new[] { 600, 1800, 5000, 7000, 8600 }, 0, 0),
		new Square(LandScript.LandType.Transport, -1, "Sea Lines", 2000, 250, 0, none, 0, 0),
		new Square(L, 3, "Turkey", 1800, 140, 1000, new[] { 700, 2100, 5900, 8100, 10100 }, 0, 0),
		new Square(LandScript.LandType.Chest, -1, "Chest", 0, 0, 0, none, 0, 0),
		new Square(L, 3, "Poland", 1800, 140, 1000, new[] { 700, 2100, 5900, 8100, 10100 }, 0, 0),
		new Square(L, 3, "Greece", 2000, 160, 1000, new[] { 800, 2400, 6700, 9300, 11500 }, 0, 0),
		new Square(LandScript.LandType.Parking, -1, "Parking", 0, 0, 0, none, 0, 1000),
		new Square(L, 4, "Portugal", 2200, 180, 1500, new[] { 900, 2700, 7600, 10400, 13000 }, 0, 0),
		new Square(LandScript.LandType.Chance, -1, "Chance", 0, 0, 0, none, 0, 0),
		new Square(L, 4, "Spain", 2200, 180, 1500, new[] { 900, 2700, 7600, 10400, 13000 }, 0, 0),
		new Square(L, 4, "Italy", 2400, 200, 1500, new[] { 1000, 3000, 8400, 11600, 14400 }, 0, 0),
		new Square(LandScript.LandType.Transport, -1, "Airlines", 2000, 250, 0, none, 0, 0),
		new Square(L, 5, "Sweden", 2600, 220, 1500, new[] { 1100, 3300, 9200, 12800, 15800 }, 0, 0),
		new Square(L, 5, "Canada", 2600, 220, 1500, new[] { 1100, 3300, 9200, 12800, 15800 }, 0, 0),
		new Square(L, 5, "France", 2800, 240, 1500, new[] { 1200, 3600, 10100, 13900, 17300 }, 0, 0),
		new Square(LandScript.LandType.Company, -1, "Telecom Company", 1500, 40, 0, none, 0, 0),
		new Square(LandScript.LandType.GoToJail, -1, "Go To Jail", 0, 0, 0, none, 0, 0),
		new Square(L, 6, "Australia", 3000, 260, 2000, new[] { 1300, 3900, 10900, 15100, 18700 }, 0, 0),
		new Square(L, 6, "Germany", 3000, 260, 2000, new[] { 1300, 3900, 10900, 15100, 18700 }, 0, 0),
		new Square(LandScript.LandType.Chest, -1, "Chest", 0, 0, 0, none, 0, 0),
		new Square(L, 6, "Japan", 3200, 280, 2000, new[] { 1400, 4200, 11800, 16200, 20200 }, 0, 0),
		new Square(LandScript.LandType.Transport, -1, "Motorways", 2000, 250, 0, none, 0, 0),
		new Square(LandScript.LandType.Chance, -1, "Chance", 0, 0, 0, none, 0, 0),
		new Square(L, 7, "Switzerland", 3500, 350, 2000, new[] { 1800, 5300, 14700, 20300, 25200 }, 0, 0),
		new Square(LandScript.LandType.Tax, -1, "Luxury Tax", 0, 0, 0, none, 1000, 0),
		new Square(L, 7, "USA", 4000, 500, 2000, new[] { 2500, 7500, 21000, 29000, 36000 }, 0, 0),
	};

	/// <summary>
	/// True for 28 of the 40 ids: 22 land, 4 transport and 2 company squares. An id outside 0-39
	/// throws IndexOutOfRangeException from the array read.
	/// </summary>
	public static bool isOwnable(int id)
	{
		LandScript.LandType type = squares[id].type;
		return type == LandScript.LandType.Land || type == LandScript.LandType.Transport || type == LandScript.LandType.Company;
	}
}
