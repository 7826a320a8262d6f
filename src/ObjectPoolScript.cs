/*
 * Declares the pool contract: setup, handing out a GameObject, and a boolean query.
 */
using UnityEngine;
public interface ObjectPoolScript
{
   void InitPool();
   GameObject GetObject();
   bool ActiveObjectPool();
}
