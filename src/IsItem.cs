/*
 * Holds an item's editable description as serialized fields, which InstantiatePrefab reads through
 * the properties to build the runtime object. An integer code selects one of the three names in
 * TypeObjectString. The flags tournante, disparaissante, bloquante and mouvante shape a platform,
 * while followPath and followPlayer apply to the other two types. Each behaviour flag has a nested
 * serializable parameter block whose settings are copied onto the matching component. Most
 * properties are plain get and set pairs; TypeObjectString converts the type and Tournante.Rythme
 * clamps its value.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class IsItem : MonoBehaviour {

    /// <summary>
    /// Type code: 0, 1 and 2 map to names in TypeObjectString, and any other stored value reads
    /// back as not a type.
    /// </summary>
    [SerializeField]
    int type;
    [SerializeField]
    bool tournante;
    [SerializeField]
    bool disparaissante;
    [SerializeField]
    bool bloquante;
    [SerializeField]
    bool mouvante;

    /// <summary>
    /// Parameter blocks are kept even when their flag is false; InstantiatePrefab reads a block
    /// only when its flag is set.
    /// </summary>
    [SerializeField]
    Tournante paramTournante;
    [SerializeField]
    Disparaissante paramDisparaissante;
    [SerializeField]
    Mouvante paramMouvante;

    /// <summary>
    /// Only InstantiatePrefab's branch for types 1 and 2 reads these, so a platform ignores them.
    /// </summary>
    [SerializeField]
    bool followPath;
    [SerializeField]
    bool followPlayer;
    [SerializeField]
    FollowAPath paramFollowPath;
    [SerializeField]
    FollowThePlayer paramFollowPlayer;

    static Dictionary<string, int> kd;



    /// <summary>
    /// The setter stores any integer without checking it; InstantiatePrefab loads nothing new for
    /// codes other than 0, 1 and 2.
    /// </summary>
    public int TypeObjectInt
    {
        get
        {
            return type;
        }
        set
        {
            type = value;
        }
    }
    /// <summary>
    /// Maps the type code to a name and back. Reading a code outside 0 to 2 gives not a type, while
    /// writing an unknown name stores 0. For example, writing boule and then reading returns
    /// plateforme.
    /// </summary>
    public string TypeObjectString
    {
        get
        {
            switch (type)
            {
                case 0:
                    return "plateforme";
                case 1:
                    return "trouNoir";
                case 2:
                    return "bouleBlanche";
                default:
                    return "not a type";
            }
        }
        set
        {
            switch (value)
            {
                case "plateforme":
                    type = 0;
                    break;
                case "trouNoir":
                    type = 1;
                    break;
                case "bouleBlanche":
                    type = 2;
                    break;
                // Unknown names fall back to code 0 instead of being rejected.
                default:
                    type = 0;
                    break;
            }
        }
    }
    /// <summary>
    /// Platform flags: InstantiatePrefab combines these four to choose among the platform prefabs.
    /// </summary>
    public bool IsTournante
    {
        get
        {
            return tournante;
        }
        set
        {
            tournante = value;
        }
    }
    public bool IsDisparaissante
    {
        get
        {
            return disparaissante;
        }
        set
        {
            disparaissante = value;
        }
    }
    public bool IsBloquante
    {
        get
        {
            return bloquante;
        }
        set
        {
            bloquante = value;
        }
    }
    public bool IsMouvante
    {
        get
        {
            return mouvante;
        }
        set
        {
            mouvante = value;
        }
    }
    /// <summary>
    /// Returns the stored block itself, since Tournante is a class, so changes made through it
    /// change this item's settings.
    /// </summary>
    public Tournante ParametresTournante
    {
        get
        {
            return paramTournante;
        }
        set
        {
            paramTournante = value;
        }
    }
    public Disparaissante ParametresDisparaissante
    {
        get
        {
            return paramDisparaissante;
        }
        set
        {
            paramDisparaissante = value;
        }
    }
    public Mouvante ParametresMouvante
    {
        get
        {
            return paramMouvante;
        }
        set
        {
            paramMouvante = value;
        }
    }
    /// <summary>
    /// Set independently of the type; InstantiatePrefab ignores it for type 0.
    /// </summary>
    public bool IsFollowPath
    {
        get
        {
            return followPath;
        }
        set
        {
            followPath = value;
        }
    }
    public bool IsFollowPlayer
    {
        get
        {
            return followPlayer;
        }
        set
        {
            followPlayer = value;
        }
    }
    public FollowAPath ParametresFollowPath
    {
        get
        {
            return paramFollowPath;
        }
        set
        {
            paramFollowPath = value;
        }
    }
    public FollowThePlayer ParametresFollowPlayer
    {
        get
        {
            return paramFollowPlayer;
        }
        set
        {
            paramFollowPlayer = value;
        }
    }
    /// <summary>
    /// Rotation settings copied one by one onto FastRotate. The constructor does not set pingPong
    /// or jumpToBegining, so they stay false until set through their properties.
    /// </summary>
    [System.Serializable]
    public class Tournante
    {

        [SerializeField]
        float rythme;
        [SerializeField]
        float vitesse = 1;
        [SerializeField]
        float offset;
        [SerializeField]
        bool colPlayer;
        [SerializeField]
        bool moveOnlyWithContact;
        [SerializeField]
        bool invincibleWhenMove;
        [SerializeField]
        bool pingPong;
        [SerializeField]
        bool jumpToBegining;


        /// <summary>
        /// Starts as a single zero angle; the constructor replaces it with the caller's array as
        /// given.
        /// </summary>
        [SerializeField]
        float[] angles = new float[1];
        /// <summary>
        /// Default arguments match the field defaults; for example, new Tournante(new float[] {0,
        /// 90}) gives rythme 0, vitesse 1 and offset 0. A negative rythme passed here is stored as
        /// it is, because only the Rythme setter clamps.
        /// </summary>
        public Tournante(float[] angles, float rythme = 0, float speed = 1, float offset = 0, bool colPlayer = false, bool moveOnlyWithContact = false, bool invincibleWhenMove = false)
        {
            this.angles = angles;
            this.rythme = rythme;
            this.vitesse = speed;
            this.offset = offset;
            this.colPlayer = colPlayer;
            this.moveOnlyWithContact = moveOnlyWithContact;
            this.invincibleWhenMove = invincibleWhenMove;
        }

        public float[] Angles
        {
            get
            {
                return angles;
            }
            set
            {
                angles = value;
            }
        }
        public float Rythme
        {
            get
            {
                return rythme;
            }
            // Negative values are stored as 0, so -0.5 becomes 0.
            set
            {
                if(value >= 0)
                {
                    rythme = value;
                }
                else
                {
                    rythme = 0;
                }
                
            }
        }
        public float Vitesse
        {
            get
            {
                return vitesse;
            }
            set
            {
                vitesse = value;
            }
        }
        public float Offset
        {
            get
            {
                return offset;
            }
            set
            {
                offset = value;
            }
        }
        public bool ColPlayer
        {
            get
            {
                return colPlayer;
            }
            set
            {
                colPlayer = value;
            }
        }
        public bool MoveOnlyWithContact
        {
            get
            {
                return moveOnlyWithContact;
            }
            set
            {
                moveOnlyWithContact = value;
            }
        }
        public bool InvincibleWhenMove
        {
            get
            {
                return invincibleWhenMove;
            }
            set
            {
                invincibleWhenMove = value;
            }
        }
        public bool PingPong
        {
            get
            {
                return pingPong;
            }
            set
            {
                pingPong = value;
            }
        }
        public bool JumpToBegining
        {
            get
            {
                return jumpToBegining;
            }
            set
            {
                jumpToBegining = value;
            }
        }
    }
    /// <summary>
    /// Timing settings copied onto plateformDisparait. The field defaults and the constructor
    /// defaults agree: 1, 1, 0, 0.05 and true.
    /// </summary>
    [System.Serializable]
    public class Disparaissante
    {
        [SerializeField]
        float timeApparait = 1;
        [SerializeField]
        float timeDisparait = 1;
        [SerializeField]
        float offset;
        [SerializeField]
        float pas = 0.05f;
        /// <summary>
        /// Defaults to true, unlike every other flag in these parameter blocks.
        /// </summary>
        [SerializeField]
        bool whenPlayerCollide = true;

        public Disparaissante(float timeApparait = 1, float timeDisparait = 1, float offset = 0, float pas = 0.05f, bool whenPlayerCollide = true)
        {
            this.timeApparait = timeApparait;
            this.timeDisparait = timeDisparait;
            this.offset = offset;
            this.pas = pas;
            this.whenPlayerCollide = whenPlayerCollide;
        }

        public float TimeApparait
        {
            get
            {
                return timeApparait;
            }
            set
            {
                timeApparait = value;
            }
        }
        public float TimeDisparait
        {
            get
            {
                return timeDisparait;
            }
            set
            {
                timeDisparait = value;
            }
        }
        public float Offset
        {
            get
            {
                return offset;
            }
            set
            {
                offset = value;
            }
        }
        public float Pas
        {
            get
            {
                return pas;
            }
            set
            {
                pas = value;
            }
        }
        public bool WhenPlayerCollide
        {
            get
            {
                return whenPlayerCollide;
            }
            set
            {
                whenPlayerCollide = value;
            }
        }
    }
    /// <summary>
    /// Movement settings copied onto MovingPlatform. The constructor sets its last two values
    /// through the properties, which only assign the fields, so the effect is the same as direct
    /// assignment.
    /// </summary>
    [System.Serializable]
    public class Mouvante
    {
        [SerializeField]
        Vector2[] path;
        [SerializeField]
        float speed = 2f;
        [SerializeField]
        bool pingPong;
        [SerializeField]
        bool inverse;
        [SerializeField]
        bool stopAtPoint;
        /// <summary>
        /// The field initializer gives 0.5, but the constructor's timeStop argument defaults to 0,
        /// so new Mouvante(path) stores 0.
        /// </summary>
        [SerializeField]
        float timeStop = 0.5f;
        [SerializeField]
        float offset;
        [SerializeField]
        bool moveWhenCol;
        [SerializeField]
        bool beginMoveWhenCollide;
        [SerializeField]
        bool stopAtEndOfPath;

        /// <summary>
        /// Argument names differ from the field names: vitesse fills speed, pingpong fills
        /// pingPong, and beginMoveWhenCol fills beginMoveWhenCollide.
        /// </summary>
        public Mouvante(Vector2[] path, float vitesse = 2, bool pingpong = false, bool inverse = false, bool stopAtPoints = false, float timeStop = 0, float offset = 0, bool moveWhenCol = false, bool beginMoveWhenCol = false, bool stopAtEndOfPath = false)
        {
            this.path = path;
            this.speed = vitesse;
            this.pingPong = pingpong;
            this.inverse = inverse;
            this.stopAtPoint = stopAtPoints;
            this.timeStop = timeStop;
            this.offset = offset;
            this.moveWhenCol = moveWhenCol;
            BeginMoveWhenCollide = beginMoveWhenCol;
            this.StopAtEndOfPath = stopAtEndOfPath;
        }
        /// <summary>
        /// Returns the stored array, so changing its elements changes this block's path.
        /// </summary>
        public Vector2[] Path
        {
            get
            {
                return path;
            }
            set
            {
                path = value;
            }
        }
        public float Vitesse
        {
            get
            {
                return speed;
            }
            set
            {
                speed = value;
            }
        }
        public bool PingPong
        {
            get
            {
                return pingPong;
            }
            set
            {
                pingPong = value;
            }
        }
        public bool Inverse
        {
            get
            {
                return inverse;
            }
            set
            {
                inverse = value;
            }
        }
        public bool StopAtPoints
        {
            get
            {
                return stopAtPoint;
            }
            set
            {
                stopAtPoint = value;
            }
        }
        public float TimeStop
        {
            get
            {
                return timeStop;
            }
            set
            {
                timeStop = value;
            }
        }
        public float Offset
        {
            get
            {
                return offset;
            }
            set
            {
                offset = value;
            }
        }
        public bool MoveWhenCol
        {
            get
            {
                return moveWhenCol;
            }
            set
            {
                moveWhenCol = value;
            }
        }
        public bool BeginMoveWhenCollide
        {
            get
            {
                return beginMoveWhenCollide;
            }
            set
            {
                beginMoveWhenCollide = value;
            }
        }
        public bool StopAtEndOfPath
        {
            get
            {
                return stopAtEndOfPath;
            }
            set
            {
                stopAtEndOfPath = value;
            }
        }
    }
    /// <summary>
    /// Path settings for types 1 and 2, copied onto an added FollowPath. FollowPath places the
    /// object on Path[0] and first targets index 1, so the array needs at least two points. With
    /// pingPong set, FollowPath ignores inverse.
    /// </summary>
    [System.Serializable]
    public class FollowAPath
    {
        [SerializeField]
        Vector2[] path;
        [SerializeField]
        float speed = 2f;
        [SerializeField]
        bool pingPong;
        [SerializeField]
        bool inverse;
        [SerializeField]
        bool stopAtPoint;
        /// <summary>
        /// The same split as in Mouvante: 0.5 from the field initializer and 0 from the constructor
        /// default.
        /// </summary>
        [SerializeField]
        float timeStop = 0.5f;

        public FollowAPath(Vector2[] path, float vitesse = 2, bool pingpong = false, bool inverse = false, bool stopAtPoints = false, float timeStop = 0)
        {
            this.path = path;
            this.speed = vitesse;
            this.pingPong = pingpong;
            this.inverse = inverse;
            this.stopAtPoint = stopAtPoints;
            this.timeStop = timeStop;
        }
        public Vector2[] Path
        {
            get
            {
                return path;
            }
            set
            {
                path = value;
            }
        }
        public float Vitesse
        {
            get
            {
                return speed;
            }
            set
            {
                speed = value;
            }
        }
        public bool PingPong
        {
            get
            {
                return pingPong;
            }
            set
            {
                pingPong = value;
            }
        }
        public bool Inverse
        {
            get
            {
                return inverse;
            }
            set
            {
                inverse = value;
            }
        }
        public bool StopAtPoints
        {
            get
            {
                return stopAtPoint;
            }
            set
            {
                stopAtPoint = value;
            }
        }
        public float TimeStop
        {
            get
            {
                return timeStop;
            }
            set
            {
                timeStop = value;
            }
        }
    }
    /// <summary>
    /// Chase settings copied onto an added EnnemiFollowPlayer, where speed scales the direction
    /// from Helper.FindDirection once per physics step with no deltaTime.
    /// </summary>
    [System.Serializable]
    public class FollowThePlayer
    {
        /// <summary>
        /// This field default of 0.1 differs from EnnemiFollowPlayer's own 0.5; InstantiatePrefab
        /// overwrites that 0.5 with this value whenever it adds the component.
        /// </summary>
        [SerializeField]
        float speed = 0.1f;
        [SerializeField]
        bool circleDetection;
        /// <summary>
        /// Radius of the detection circle around the spawn point, used only when circleDetection is
        /// true.
        /// </summary>
        [SerializeField]
        float radius = 10f;
        /// <summary>
        /// There are no default arguments here, so all three values must be given.
        /// </summary>
        public FollowThePlayer(float speed, bool circleDetection, float radius)
        {
            this.speed = speed;
            this.circleDetection = circleDetection;
            this.radius = radius;
        }
        public float Speed
        {
            get
            {
                return speed;
            }
            set
            {
                speed = value;
            }
        }
        public float Radius
        {
            get
            {
                return radius;
            }
            set
            {
                radius = value;
            }
        }
        public bool CircleDetection
        {
            get
            {
                return circleDetection;
            }
            set
            {
                circleDetection = value;
            }
        }

    }
}
