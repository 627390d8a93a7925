/*
 * Keeps track of the skater's current outfit and board and the lists of purchased ones, stored in
 * SaveData under string keys. The inspector arrays outfits and boards are filtered by
 * isAvailableToPlayers into the cached _availableOutfits and _availableBoards. Most lookups match
 * on description against these caches. Choosing an item saves its name and passes that item's
 * perkType and perkAmount to PerkManager. IsOutfitOwned and IsBoardOwned read the caches without
 * building them, so a setter, a list getter or a struct getter must run first.
 */
using UnityEngine;
using System.Collections;

public class CasManager : MonoBehaviour 
{
	/// <summary>
	/// Keys for the currently selected outfit and board names.
	/// </summary>
	private const string currentOutfitKey = "outfit";
	private const string currentBoardKey = "board";
	
	/// <summary>
	/// Keys for the string arrays of purchased outfit and board names.
	/// </summary>
	private const string currentOutfitsKey = "outfits";
	private const string currentBoardsKey = "boards";

	/// <summary>
	/// Names applied by CheckForCustomOutfitAndBoard, but only when they equal the description of
	/// an available item.
	/// </summary>
	public string CustomOutfitOnStart;
	public string CustomBoardOnStart;
	
	public Outfits[] outfits;
	public Boards[] boards;
	
	public static CasManager Instance;
	
	/// <summary>
	/// Null until SetAvailableBoards or SetAvailableOutfits first runs; each run replaces the array
	/// with a fresh filtered copy.
	/// </summary>
	private Boards[] _availableBoards;
	private Outfits[] _availableOutfits;

	/// <summary>
	/// An empty or unmatched custom name leaves the saved selection alone. If several available
	/// entries share the name, the setter runs once per match.
	/// </summary>
	public void CheckForCustomOutfitAndBoard()
	{
		SetAvailableOutfits();
		
		foreach(Outfits outfit in _availableOutfits)
		{
			if (outfit.description.Equals(CustomOutfitOnStart))
			{
				SetCurrentOutfit(CustomOutfitOnStart);
			}
		}
		
		SetAvailableBoards();
		
		foreach(Boards board in _availableBoards)
		{
			if (board.description.Equals(CustomBoardOnStart))
			{
				SetCurrentBoard(CustomBoardOnStart);
			}
		}
	}
	
	/// <summary>
	/// Reads the saved name, or "dude" when nothing is saved. If that name is missing from the
	/// available set, it is replaced with "dude". For example, a saved "pirate" whose entry now has
	/// isAvailableToPlayers false is reset.
	/// </summary>
	public void CheckForObsoleteOutfitAndBoard()
	{
		SetAvailableOutfits();
		
        string outfit = GetCurrentOutfit();

        bool foundOutfit = false;
		foreach(Outfits availableOutfit in _availableOutfits)
		{
			if (availableOutfit.description.Equals(outfit))
            {
                foundOutfit = true;
				break;
			}
		}

        if( foundOutfit == false )
        {
            Debug.Log("// EPIC SKATER // Skater had obsolete outfit "+outfit+". Replaced with default Dude outfit.");
            SetCurrentOutfit("dude");
        }

		
		
		
		SetAvailableBoards();

		string board = GetCurrentBoard();
        bool foundBoard = false;

		foreach(Boards availableBoard in _availableBoards)
		{
            if (availableBoard.description.Equals(board))
            {
                foundBoard = true;
				break;
			}
		}

        if( foundBoard == false )
        {
            Debug.Log("// EPIC SKATER // Skater had obsolete board "+board+". Replaced with default Dude board.");
            SetCurrentBoard("dude");
        }
	}
	
	public Outfits[] GetOutfitsList()
	{
		
		
		// Builds the cache lazily; later calls return the same array until a setter or check
		// method rebuilds it.
		if (_availableOutfits == null)
		{	
			
			SetAvailableOutfits();
		}
		
		return _availableOutfits;
	}
	
	/// <summary>
	/// Applies the perk for every matching entry. The name is saved even when nothing matches, so
	/// an unknown name is stored with no perk change.
	/// </summary>
	public void SetCurrentOutfit(string outfit)
	{
		SetAvailableOutfits();
		for (int i = 0; i < _availableOutfits.Length; i++)
		{
			if (_availableOutfits[i].description.Equals(outfit))
			{
				PerkManager.Instance.SetPerkDataForItemCategory(ItemCategory.Outfits, _availableOutfits[i].perkType, _availableOutfits[i].perkAmount);
			}
		}
		
		SaveData.SetString(currentOutfitKey,outfit);
	}
	
	public string GetCurrentOutfit()
	{
		string outfit = SaveData.GetString(currentOutfitKey);		
		
		// An empty saved string means no choice was made yet, so it falls back to "dude".
		if ( outfit != string.Empty )
		{
			return outfit;	
		}
		else
		{
			return "dude";
		}
	}
	
	/// <summary>
	/// Uses the raw saved string without the "dude" fallback. An empty or unmatched value falls
	/// through to index 0, which needs at least one available outfit.
	/// </summary>
	public Outfits GetCurrentOutfitStruct()
	{
		string outfit = SaveData.GetString(currentOutfitKey);
		
		if (_availableOutfits == null)
		{	
			
			SetAvailableOutfits();
		}	
		
		
		
		for (int i = 0; i < _availableOutfits.Length; i++)
		{
			if (_availableOutfits[i].description == outfit)
			{	
				
				return _availableOutfits[i];
			}
		}
		
		
		return _availableOutfits[0];
	}
	
	/// <summary>
	/// An entry with both sodaCost and coinCost at zero counts as owned without a purchase.
	/// Otherwise the stored purchased list decides.
	/// </summary>
	public bool IsOutfitOwned(string outfitName)
	{
		for (int i = 0; i < _availableOutfits.Length; i++)
		{
			if (_availableOutfits[i].description == outfitName)
			{
				if (_availableOutfits[i].sodaCost == 0 && _availableOutfits[i].coinCost == 0 )
				{
					return true;
				}
			}
		}

		string[] outfitArray = GetPurchasedOutfits();

        for (int i = 0; i < outfitArray.Length; i++)
        {
            if (outfitArray[i].Equals(outfitName))
            {
                return true;
            }
        }
		return false;
	}
	
	/// <summary>
	/// Appends without checking for duplicates, so buying the same outfit twice stores its name
	/// twice.
	/// </summary>
	public void PurchaseOutfit(string outfitName)
	{
		System.Collections.ArrayList outfitList = new System.Collections.ArrayList(GetPurchasedOutfits());
		outfitList.Add(outfitName);	
		
		SetPurchasedOutfits((string[])outfitList.ToArray(typeof(string)));
		
	}
	
	public void SetPurchasedOutfits(string[] purchasedOutfits)
	{
		SaveData.SetStringArray(currentOutfitsKey, purchasedOutfits);
	}
	
	public string[] GetPurchasedOutfits()
	{
		
		string[] purchasedOutfits = SaveData.GetStringArray(currentOutfitsKey);
		return purchasedOutfits;
	}
	
	public Boards[] GetBoardsList()
	{
		if (_availableBoards == null)
		{	
			
			SetAvailableBoards();
			
		}
		return _availableBoards;
	}
	
	/// <summary>
	/// An empty saved string falls back to "dude", as in GetCurrentOutfit.
	/// </summary>
	public string GetCurrentBoard()
	{
		string board = SaveData.GetString(currentBoardKey);		
		
		if (board != string.Empty)
		{
			return board;	
		}
		else
		{
			return "dude";
		}
	}
	
	/// <summary>
	/// Same lookup as GetCurrentOutfitStruct. An unmatched saved board returns _availableBoards[0].
	/// </summary>
	public Boards GetCurrentBoardStruct()
	{
		string currentBoard = SaveData.GetString(currentBoardKey);
		if (_availableBoards == null)
		{	
			SetAvailableBoards();
		}	

        for (int i = 0; i < _availableBoards.Length; i++)
        {
            if (_availableBoards[i].description == currentBoard)
            {
                return _availableBoards[i];
            }
        }
		
		return _availableBoards[0];
	}
	
	/// <summary>
	/// Free boards count as owned first; after that, the purchased list is checked.
	/// </summary>
	public bool IsBoardOwned(string boardName)
	{
		for (int i = 0; i < _availableBoards.Length; i++)
		{
			if (_availableBoards[i].description == boardName)
			{
				if (_availableBoards[i].sodaCost == 0 && _availableBoards[i].coinCost == 0)
				{
					return true;
				}
			}
		}
		
		string[] boardArray = GetPurchasedBoards();
		
		for (int i = 0; i < boardArray.Length; i++)
		{	
			if (boardArray[i].Equals(boardName))
			{
				return true; 
			}
		}
		return false;
	}
	
	
	/// <summary>
	/// Rebuilds the cache, then applies the Boards perk for each match before saving the name, even
	/// an unmatched one.
	/// </summary>
	public void SetCurrentBoard(string board)
	{
	
		
		SetAvailableBoards();
		
		for (int i = 0; i < _availableBoards.Length; i++)
		{	
			
			if (_availableBoards[i].description.Equals(board))
			{
				PerkManager.Instance.SetPerkDataForItemCategory(ItemCategory.Boards, _availableBoards[i].perkType, _availableBoards[i].perkAmount);
			}
		}
		
		SaveData.SetString(currentBoardKey, board);
	}
	
	public void SetPurchasedBoards(string[] purchasedBoards)
	{
		SaveData.SetStringArray(currentBoardsKey, purchasedBoards);
	}
	
	public string[] GetPurchasedBoards()
	{
		
		string[] purchasedBoards = SaveData.GetStringArray(currentBoardsKey);
		return purchasedBoards;

	}
	
	/// <summary>
	/// Sets the static Instance that other code uses to reach this manager.
	/// </summary>
	void Awake()
	{
		Instance = this;
	
	}
	
	//========================================================================================
	//
	//		:::::::::  :::::::::  :::   :::     ::::::::::: ::::::::::  ::::::::  
	//		:+:    :+: :+:    :+: :+:   :+: +:+     :+:     :+:        :+:    :+: 
	//		+:+    +:+ +:+    +:+  +:+ +:+ +:+     +:+     +:+        +:+        
	//		+#++:++#+  +#++:++#:    +#++:  +#+     +#+     +#++:++#   +#++:++#++ 
	//		+#+        +#+    +#+    +#+   +#+     +#+     +#+               +#+ 
	//		#+#        #+#    #+#    #+#   #+#     #+#     #+#        #+#    #+# 
	//		###        ###    ###    ###   ########### ##########  ########  
	//                                                                     
	//========================================================================================
	
	private void SetAvailableBoards()
	{
		
	
	    // Keeps the inspector order, so index 0 is the first board marked available. That entry is
	    // the fallback in GetCurrentBoardStruct.
	    System.Collections.ArrayList boardList = new System.Collections.ArrayList();
	
		for (int i = 0; i < boards.Length; i++)
		{
			
			if (boards[i].isAvailableToPlayers)
			{
			
				
				boardList.Add(boards[i]);	
			}
		}
		
		
		_availableBoards = new Boards[boardList.Count];
		for (int i = 0; i < _availableBoards.Length; i++)
		{	
			
			_availableBoards[i] = (Boards)boardList[i];
		}
	}
	
	/// <summary>
	/// Keeps the inspector order, so index 0 is the first available outfit, the fallback in
	/// GetCurrentOutfitStruct.
	/// </summary>
	private void SetAvailableOutfits()
	{	
		System.Collections.ArrayList outfitList = new System.Collections.ArrayList();
	
		for (int i = 0; i < outfits.Length; i++)
		{
			
			if (outfits[i].isAvailableToPlayers)
			{
				outfitList.Add(outfits[i]);
			}
		}
		
		_availableOutfits = new Outfits[outfitList.Count];

		for (int i = 0; i < _availableOutfits.Length; i++)
		{	
			
			_availableOutfits[i] = (Outfits)outfitList[i];
		}
	}
	
	//=========================================================================================
}
