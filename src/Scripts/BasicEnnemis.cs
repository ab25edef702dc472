/*
 * Holds enemy stats as plain C# objects, not components. The size subclasses fill in size, speed,
 * life and the rewards paid on hits. The color subclasses set only the color, so an enemy built
 * from a size class gets its color afterwards through ColorEnnemi.
 */
using UnityEngine;

/// <summary>
/// SpeedEnnemi is a movement rate in units per second, LifeEnnemi is the number of matching hits
/// left, and the Drop values are what an enemy adds to the player's totals.
/// </summary>
public class BasicEnnemis {
    [SerializeField]
    private Transform PlayerTransform;
    private string colorEnnemi;
    public string tailleEnnemi;
    private int speedEnnemi;
    private int lifeEnnemi;
    private int dropLightEnnemi;
    private int dropColorLightEnnemi;
    private int dropXp;

    public string ColorEnnemi
    {
        get
        {
            return colorEnnemi;
        }
        set
        {
            colorEnnemi = value;
        }
    }
    public string TailleEnnemi
    {
        get
        {
            return tailleEnnemi;
        }
        set
        {
            tailleEnnemi = value;
        }
    }
    public int SpeedEnnemi
    {
        get
        {
            return speedEnnemi;
        }
        set
        {
            speedEnnemi = value;
        }
    }
    public int LifeEnnemi
    {
        get
        {
            return lifeEnnemi;
        }
        set
        {
            lifeEnnemi = value;
        }
    }
    public int DropLightEnnemi
    {
        get
        {
            return dropLightEnnemi;
        }
        set
        {
            dropLightEnnemi = value;
        }
    }
    public int DropColorLightEnnemi
    {
        get
        {
            return dropColorLightEnnemi;
        }
        set
        {
            dropColorLightEnnemi = value;
        }
    }
    public int DropXp
    {
        get
        {
            return dropXp;
        }
        set
        {
            dropXp = value;
        }
    }



}
public class BasicGrandEnnemis : BasicEnnemis
{

    /// <summary>
    /// Largest size: the slowest, needs three matching hits, and pays the most per hit and on
    /// death.
    /// </summary>
    public BasicGrandEnnemis (){

        TailleEnnemi = "grand";
        SpeedEnnemi = 1;
        LifeEnnemi = 3;
        DropLightEnnemi = 35;
        DropColorLightEnnemi = 20;
        DropXp = 30;
    }

}
public class BasicMoyenEnnemis : BasicEnnemis
{

    /// <summary>
    /// Values lie between the large and small sizes.
    /// </summary>
    public BasicMoyenEnnemis()
    {

        TailleEnnemi = "moyen";
        SpeedEnnemi = 2;
        LifeEnnemi = 2;
        DropLightEnnemi = 20;
        DropColorLightEnnemi = 10;
        DropXp = 20;
    }
}
public class BasicPetitEnnemis : BasicEnnemis
{
    /// <summary>
    /// Fastest size: it dies on the first matching hit and gives the smallest rewards.
    /// </summary>
    public BasicPetitEnnemis()
    {

        TailleEnnemi = "petit";
        SpeedEnnemi = 3;
        LifeEnnemi = 1;
        DropLightEnnemi = 10;
        DropColorLightEnnemi = 5;
        DropXp = 10;
    }
}
/// <summary>
/// The color-only variants leave every numeric stat at zero and the size unset.
/// </summary>
public class EnnemiBleu : BasicEnnemis
{
    
        public EnnemiBleu()
    {

        ColorEnnemi = "bleu";
    }
}
public class EnnemiJaune : BasicEnnemis
{
    public EnnemiJaune()
    {

        ColorEnnemi = "jaune";
    }
}
public class EnnemiRouge : BasicEnnemis
{

    public EnnemiRouge()
    {

        ColorEnnemi = "rouge";
    }
}
