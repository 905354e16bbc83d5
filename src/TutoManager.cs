/*
 * Holds the fixed orders the tutorial uses and decides when the tutorial and its hand hint are
 * shown. The seven orders are built once in the static constructor, and each one begins with
 * Item.CORNET_CLASSIC followed by Item values in the sequence given.
 */
using UnityEngine;
using System.Collections.Generic;

public static class TutoManager  {
	/// <summary>
	/// The hand hint shows while GameManager.orderSended is at most 3, which covers only the first
	/// four of the seven orders when counting from 0.
	/// </summary>
	public const int LAST_INDICE = 3;
	public static int totalOrder {
		get {
			return COMMANDS.Count;
		}
	}

	private static readonly List<List<int>> COMMANDS;
	
	static TutoManager () {
		List<List<int>> commands = new List<List<int>> ();
		
		List<int> current;
		
		// COMMAND 0
		current = new List<int> ();
		current.Add (Item.CORNET_CLASSIC);
		current.Add (Item.VANILLE);
		commands.Add (current);

		// COMMAND 1
		current = new List<int> ();
		current.Add (Item.CORNET_CLASSIC);
		current.Add (Item.CHOCOLAT);
		current.Add (Item.VANILLE);
		commands.Add (current);

		// COMMAND 2
		current = new List<int> ();
		current.Add (Item.CORNET_CLASSIC);
		current.Add (Item.VANILLE);
		current.Add (Item.CHANTILLY);
		commands.Add (current);

		// COMMAND 3
		current = new List<int> ();
		current.Add (Item.CORNET_CLASSIC);
		current.Add (Item.CHOCOLAT);
		current.Add (Item.CHANTILLY);
		current.Add (Item.VANILLE);
		commands.Add (current);

		// COMMAND 4
		current = new List<int> ();
		current.Add (Item.CORNET_CLASSIC);
		current.Add (Item.VANILLE);
		current.Add (Item.CHOCOLAT);
		current.Add (Item.CHANTILLY);
		commands.Add (current);

		// COMMAND 5
		current = new List<int> ();
		current.Add (Item.CORNET_CLASSIC);
		current.Add (Item.CHOCOLAT);
		current.Add (Item.CHANTILLY);
		current.Add (Item.CHOCOLAT);
		current.Add (Item.VANILLE);
		commands.Add (current);

		// COMMAND 6
		current = new List<int> ();
		current.Add (Item.CORNET_CLASSIC);
		current.Add (Item.VANILLE);
		current.Add (Item.VANILLE);
		current.Add (Item.CHANTILLY);
		current.Add (Item.CHOCOLAT);
		current.Add (Item.CHANTILLY);
		commands.Add (current);

		COMMANDS = commands;
	}
	
	/// <summary>
	/// Returns the stored list itself, so changes made by a caller alter the order; n outside 0–6
	/// throws ArgumentOutOfRangeException.
	/// </summary>
	public static List<int> getOrder (int n) {
		return COMMANDS [n];
	}


	public static bool showTuto () {
		// Needs gameMode 1 as well as the hand condition.
		return GameManager.gameMode == 1 && showHand();
	}

	public static bool showHand () {
		return GameManager.orderSended <= LAST_INDICE;
	}
}
