using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Helpers for grid cells and directions, object trees, files and prices. Cells follow the axes of
/// PacmanMapManager.FindTurnableDirections: UP is x + 1, DOWN x - 1, RIGHT y + 1, LEFT y - 1.
/// </summary>
public static class MiscUtil
{
	private static Dictionary<string, string> currencySymbols = new Dictionary<string, string>()
	{
		{ "USD", "$" },
		{ "EUR", "€" },
		{ "GBP", "£" },
		{ "JPY", "¥" },
		{ "CNY", "¥" },
		{ "KRW", "₩" },
		{ "INR", "₹" },
		{ "RUB", "₽" },
		{ "VND", "₫" },
		{ "THB", "฿" },
		{ "PHP", "₱" },
		{ "TRY", "₺" },
		{ "ILS", "₪" },
		{ "BRL", "R$" },
		{ "AUD", "A$" },
		{ "CAD", "CA$" },
		{ "NZD", "NZ$" },
		{ "HKD", "HK$" },
		{ "SGD", "S$" },
		{ "MXN", "MX$" },
		{ "TWD", "NT$" },
	};

	/// <summary>
	/// The neighbour of a cell in a direction; UNDEFINED gives the cell itself.
	/// </summary>
	public static Vector2 FindDestinationCell(Vector2 cell, Character.Direction direction)
	{
		switch (direction)
		{
			case Character.Direction.UP:
				return new Vector2(cell.x + 1, cell.y);
			case Character.Direction.DOWN:
				return new Vector2(cell.x - 1, cell.y);
			case Character.Direction.RIGHT:
				return new Vector2(cell.x, cell.y + 1);
			case Character.Direction.LEFT:
				return new Vector2(cell.x, cell.y - 1);
			default:
				return cell;
		}
	}

	/// <summary>
	/// Whole cells between two cells, counted along the grid: (1, 2) to (4, 0) is 3 + 2 = 5.
	/// </summary>
	public static int ComputeCellDistance(Vector2 fromCell, Vector2 toCell)
	{
		return Mathf.RoundToInt(System.Math.Abs(fromCell.x - toCell.x) + System.Math.Abs(fromCell.y - toCell.y));
	}

	public static Character.Direction FindOppositeDirection(Character.Direction direction)
	{
		switch (direction)
		{
			case Character.Direction.UP:
				return Character.Direction.DOWN;
			case Character.Direction.DOWN:
				return Character.Direction.UP;
			case Character.Direction.RIGHT:
				return Character.Direction.LEFT;
			case Character.Direction.LEFT:
				return Character.Direction.RIGHT;
			default:
				return Character.Direction.UNDEFINED;
		}
	}

	/// <summary>
	/// A random turnable direction other than the reverse of the heading; the reverse only when it
	/// is the one way open, UNDEFINED when there is none. The list is left as it was.
	/// </summary>
	public static Character.Direction FindRandomDirection(ref List<Character.Direction> turnableDirections, Character.Direction currentHeading)
	{
		if (turnableDirections == null || turnableDirections.Count == 0)
		{
			return Character.Direction.UNDEFINED;
		}

		Character.Direction opposite = FindOppositeDirection(currentHeading);
		List<Character.Direction> forwardDirections = new List<Character.Direction>();
		foreach (Character.Direction direction in turnableDirections)
		{
			if (direction != opposite)
			{
				forwardDirections.Add(direction);
			}
		}

		// A dead end leaves only the way back.
		if (forwardDirections.Count == 0)
		{
			return turnableDirections[0];
		}

		return forwardDirections[Random.Range(0, forwardDirections.Count)];
	}

	/// <summary>
	/// Destroys every child of the transform; like any Destroy, they go at the end of the frame.
	/// </summary>
	public static void DestroyChildren(Transform parent)
	{
		for (int i = parent.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(parent.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Destroys the direct children of the transform that carry the tag.
	/// </summary>
	public static void DestroyChildrenWithTag(Transform parent, string tag)
	{
		for (int i = parent.childCount - 1; i >= 0; i--)
		{
			GameObject child = parent.GetChild(i).gameObject;
			if (child.tag == tag)
			{
				Object.Destroy(child);
			}
		}
	}

	public static void SetLayer(GameObject obj, int layer, bool includeChildren)
	{
		obj.layer = layer;

		if (includeChildren)
		{
			for (int i = 0; i < obj.transform.childCount; i++)
			{
				SetLayer(obj.transform.GetChild(i).gameObject, layer, true);
			}
		}
	}

	/// <summary>
	/// A texture read from a PNG file, or null when there is no such file.
	/// </summary>
	public static Texture2D LoadPNG(string filePath)
	{
		if (!File.Exists(filePath))
		{
			return null;
		}

		// The size is replaced by the image's own when it is loaded.
		Texture2D texture = new Texture2D(2, 2);
		texture.LoadImage(File.ReadAllBytes(filePath));
		return texture;
	}

	/// <summary>
	/// The symbol of a currency by its ISO 4217 code ("USD" gives "$"); an unknown code is returned
	/// as it is.
	/// </summary>
	public static string GetCurrencySymbol(string isoCurrencyCode)
	{
		string symbol;
		if (isoCurrencyCode != null && currencySymbols.TryGetValue(isoCurrencyCode.ToUpperInvariant(), out symbol))
		{
			return symbol;
		}
		return isoCurrencyCode;
	}
}
