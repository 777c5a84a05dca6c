/*
 * Deletes and lists the document's artboards through dynamic calls on its COM Artboards
 * collection, which is indexed from 1 while these loops count from 0.
 */
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CORE.Toolkit.Adobe.Ai
{
    public partial class AiDoc
    {
        public void ClearArtboards()
        {
            int activeBoardIndex = comObj.Artboards.GetActiveArtboardIndex();

            List<int> artboardIndexes = ((IEnumerable<int>)System.Linq.Enumerable.Range(0, comObj.Artboards.Count)).ToList();
            
            artboardIndexes.Remove(activeBoardIndex);

            // Deleting from the highest index down keeps the positions of boards still to delete
            // from shifting; with 4 boards and active index 1, the order is 3, 2, 0.
            artboardIndexes.Reverse();

            for (int i = 0; i < artboardIndexes.Count; i++)
            {
                // Adding 1 turns the zero-based index into the collection's one-based position.
                dynamic artboard = ComObj.Artboards[artboardIndexes[i] + 1];
                artboard.Delete();
            }
        }

        public List<AiArtBoard> GetArtboards()
        {
            List<AiArtBoard> artBoards = new List<AiArtBoard>();

            for(int i = 0; i < comObj.Artboards.Count; i++)
            {
                AiArtBoard artBoard = new AiArtBoard();

                // Same offset here: loop index 0 reads collection item 1.
                artBoard.ComObj = ComObj.Artboards[i + 1];

                artBoards.Add(artBoard);
            }

            return artBoards;
        }

        public List<string> GetArtboardNames()
        {
            List<string> artBoardNames = new List<string>();

            for(int i = 0; i < comObj.Artboards.Count; i++)
            {
                artBoardNames.Add(ComObj.Artboards[i + 1].Name);
            }

            return artBoardNames;
        }
    }
}
