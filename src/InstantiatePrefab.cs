/*
 * Builds the runtime object for an item described by the IsItem component on the same GameObject.
 * CreateObj loads a prefab from the Items folder under Resources according to the item's type and
 * flags. It then copies the item's parameter blocks onto the new object's behaviour components and
 * places and rotates the object like the item. Type 0 picks a platform prefab from the combination
 * of the four platform flags. Types 1 and 2 load a single prefab each and may gain FollowPath or
 * EnnemiFollowPlayer.
 */
using UnityEngine;

public class InstantiatePrefab : MonoBehaviour {

    private IsItem item;

    /// <summary>
    /// Kept between calls and reassigned only when a branch loads a prefab, so a call whose flags
    /// match no branch returns the object from the previous call, or null on the first call.
    /// </summary>
    private GameObject gO;
    string path = "Items/";
	
    /// <summary>
    /// CreateObj from sceneManager
    /// </summary>
    /// <returns></returns>
    public GameObject CreateObj()
    {
        // Fetched again on every call, so flags changed on the item since the last call take
        // effect.
        item = GetComponent<IsItem>();



        // === OBJECT TYPE 0 == PLATEFORME =========================|
        if (item.TypeObjectInt == 0)
        {
            // Each test checks all four flags, so at most one prefab loads per call. Eight
            // combinations without the moving flag and four with it are covered; for example,
            // tournante plus bloquante loads pl_Tournante_Bloque.
            if (item.IsTournante == false && item.IsDisparaissante == false && item.IsBloquante == false && item.IsMouvante == false)
            {
                gO = Instantiate(Resources.Load(path + "Fixe")) as GameObject;
            }
            if (item.IsTournante == true && item.IsDisparaissante == false && item.IsBloquante == false && item.IsMouvante == false)
            {
                gO = Instantiate(Resources.Load(path + "pl_Tournante")) as GameObject;
            }
            if (item.IsTournante == false && item.IsDisparaissante == true && item.IsBloquante == false && item.IsMouvante == false)
            {
                gO = Instantiate(Resources.Load(path + "pL_disparait")) as GameObject;
            }
            if (item.IsTournante == false && item.IsDisparaissante == false && item.IsBloquante == true && item.IsMouvante == false)
            {
                gO = Instantiate(Resources.Load(path + "pl_bloque")) as GameObject;
            }
            if (item.IsTournante == true && item.IsDisparaissante == true && item.IsBloquante == false && item.IsMouvante == false)
            {
                gO = Instantiate(Resources.Load(path + "pl_Tournante_Disparait")) as GameObject;
            }
            if (item.IsTournante == true && item.IsDisparaissante == false && item.IsBloquante == true && item.IsMouvante == false)
            {
                gO = Instantiate(Resources.Load(path + "pl_Tournante_Bloque")) as GameObject;
            }
            if (item.IsTournante == false && item.IsDisparaissante == true && item.IsBloquante == true && item.IsMouvante == false)
            {
                gO = Instantiate(Resources.Load(path + "pl_bloque_disparait")) as GameObject;
            }
            if (item.IsTournante == true && item.IsDisparaissante == true && item.IsBloquante == true && item.IsMouvante == false)
            {
                gO = Instantiate(Resources.Load(path + "pl_Tournante_Disparait_Bloquante")) as GameObject;
            }


            // Only the moving flag alone, or the moving flag with exactly one other flag, has a
            // prefab in this group.
            if (item.IsMouvante == true && item.IsTournante == false && item.IsDisparaissante == false && item.IsBloquante == false)
            {
                gO = Instantiate(Resources.Load(path + "pl_Mouvante")) as GameObject;
            }
            if (item.IsTournante == true && item.IsMouvante == true && item.IsDisparaissante == false && item.IsBloquante == false)
            {
                gO = Instantiate(Resources.Load(path + "pl_Tournante_Mouvante")) as GameObject;
            }
            if (item.IsMouvante == true && item.IsBloquante == true && item.IsTournante == false && item.IsDisparaissante == false)
            {
                gO = Instantiate(Resources.Load(path + "pl_Mouvante_Bloquante")) as GameObject;
            }
            if (item.IsMouvante == true && item.IsDisparaissante == true && item.IsTournante == false && item.IsBloquante == false)
            {
                gO = Instantiate(Resources.Load(path + "pl_Mouvante_Disparaissante")) as GameObject;
            }
            //=============================================================================|

            if (item.IsTournante == true)
            {
                // Copies every rotation setting from ParametresTournante onto the new object's
                // FastRotate component.
                FastRotate fr = gO.GetComponent<FastRotate>();
                fr.angles = item.ParametresTournante.Angles;
                fr.rythme = item.ParametresTournante.Rythme;
                fr.speed = item.ParametresTournante.Vitesse;
                fr.offset = item.ParametresTournante.Offset;
                fr.colPlayer = item.ParametresTournante.ColPlayer;
                fr.moveOnlyWithContact = item.ParametresTournante.MoveOnlyWithContact;
                fr.invincibleWhenMove = item.ParametresTournante.InvincibleWhenMove;
                fr.pingPong = item.ParametresTournante.PingPong;
                fr.jumpToBegining = item.ParametresTournante.JumpToBegining;
            }

            if (item.IsDisparaissante == true)
            {
                // Settings from ParametresDisparaissante are copied onto plateformDisparait in the
                // same way.
                plateformDisparait pd = gO.GetComponent<plateformDisparait>();
                pd.timeApparait = item.ParametresDisparaissante.TimeApparait;
                pd.timeDisparait = item.ParametresDisparaissante.TimeDisparait;
                pd.offset = item.ParametresDisparaissante.Offset;
                pd.whenPlayerCollide = item.ParametresDisparaissante.WhenPlayerCollide;
                pd.pas = item.ParametresDisparaissante.Pas;
            }
            if (item.IsMouvante == true)
            {
                // Movement settings, path included, are copied onto MovingPlatform; the final
                // placement block below skips the position for moving items.
                MovingPlatform mp = gO.GetComponent<MovingPlatform>();
                mp.points = item.ParametresMouvante.Path;
                mp.speed = item.ParametresMouvante.Vitesse;
                mp.pingPong = item.ParametresMouvante.PingPong;
                mp.inverse = item.ParametresMouvante.Inverse;
                mp.stopAtPoint = item.ParametresMouvante.StopAtPoints;
                mp.offset = item.ParametresMouvante.Offset;
                mp.timeStopAtPoint = item.ParametresMouvante.TimeStop;
                mp.moveWhenCol = item.ParametresMouvante.MoveWhenCol;
                mp.beginMoveWhenCollide = item.ParametresMouvante.BeginMoveWhenCollide;
                mp.stopAtEndOfPath = item.ParametresMouvante.StopAtEndOfPath;
            }
            // Every platform is placed here. The shared block at the end places non-moving items a
            // second time and sets the rotation for all items.
            gO.transform.position = item.transform.position;
            gO.transform.eulerAngles = item.transform.eulerAngles;
        }


        // === OBJECT TYPE 1 OR 2 == TROUNOIR OR BOULEBLANCHE =========================|
        if (item.TypeObjectInt == 1 || item.TypeObjectInt == 2)
        {
            // Types 1 and 2 differ only in the prefab loaded; path following and chasing are added
            // at runtime with AddComponent rather than taken from the prefab.
            if (item.TypeObjectInt == 1) {   gO = Instantiate(Resources.Load(path + "trou_noir")) as GameObject; }
            if (item.TypeObjectInt == 2) {   gO = Instantiate(Resources.Load(path + "collectable")) as GameObject; }
            if(item.IsFollowPath == true)
            {
                // The fields are set right after AddComponent and before the new FollowPath's
                // Start runs, so Start sees these points.
                FollowPath f = gO.AddComponent<FollowPath>();
                f.points = item.ParametresFollowPath.Path;
                f.speed = item.ParametresFollowPath.Vitesse;
                f.pingPong = item.ParametresFollowPath.PingPong;
                f.inverse = item.ParametresFollowPath.Inverse;
                f.stopAtPoint =  item.ParametresFollowPath.StopAtPoints;
                f.timeStopAtPoint = item.ParametresFollowPath.TimeStop;
            }

            // Path following and chasing can both be added to the same object, and each one moves
            // it on every physics step.
            if (item.IsFollowPlayer == true)
            {
                EnnemiFollowPlayer f = gO.AddComponent<EnnemiFollowPlayer>();
                f.speed = item.ParametresFollowPlayer.Speed;
                f.circleDetection = item.ParametresFollowPlayer.CircleDetection;
                f.radius = item.ParametresFollowPlayer.Radius;
            }

        }
        // Final placement: moving platforms keep the position set in their own block, every other
        // item takes the item's position, and all items take its rotation.
        if (gO != null)
        {
            if (!item.IsMouvante)
            {
                gO.transform.position = item.transform.position;
            }
            gO.transform.eulerAngles = item.transform.eulerAngles;
        }
        return gO;
    }
}
