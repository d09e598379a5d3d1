/*
 * Puts three distinct random numbers from 1 to 6 onto the first three cards.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class OrderCardsController : MonoBehaviour {
	public List<OrderCard> ls_allCards = new List<OrderCard>();


	public void init ()
	{
		// Sorting by fresh Guids shuffles; ls_allCards needs at least three entries.
		List<int> ls_allNums = Enumerable.Range(1,6).OrderBy(p=>System.Guid.NewGuid()).Take(3).ToList();

		for (int i = 0; i < ls_allNums.Count(); i++) {
			ls_allCards[i].init(ls_allNums[i]);
		}
	}

}
