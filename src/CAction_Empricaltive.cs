/*
 * Each concrete action stores one float from the Buff table and, when run, adds it into a matching
 * field of BuffManager's current BuffInfo. The additions make effects from every action and every
 * buff sum up. Because UpradeBuffInfo starts each pass with a new BuffInfo, the sums do not carry
 * over from one pass to the next. The four abstract classes at the end add nothing but a
 * constructor, so any subclass of them must supply SetValue and Excute itself.
 */
using UnityEngine;

public class CMoveSpeed : CAction
{
    float m_fMoveSpeed;
	
	public CMoveSpeed(int id):base(id){}
    public override void SetValue(object value)
    {
        // This unboxes straight to float, so a boxed double or int throws InvalidCastException.
        // EventAction passes elements of a float array, which unbox correctly.
        m_fMoveSpeed = (float)value;
    }

    public override void Excute()
    {
        // GetBuffInfo returns null until UpradeBuffInfo or StopAll has run, so this must only be
        // called after one of them.
        BuffManager.Instnace.GetBuffInfo().MoveSpeed += m_fMoveSpeed;
    }
}

public class CMaxSpeed : CAction
{
    float m_fMaxSpeed;
	
	public CMaxSpeed(int id):base(id){}
	
	public override void SetValue(object value)
    {
        m_fMaxSpeed = (float)value;
    }

    public override void Excute()
    {
        BuffManager.Instnace.GetBuffInfo().MaxSpeed += m_fMaxSpeed;
    }
}

public class CAccelerate : CAction
{
    float m_fAccelerate;
	
	public CAccelerate(int id):base(id){}
	
	public override void SetValue(object value)
    {
        m_fAccelerate = (float)value;
    }

    public override void Excute()
    {
        BuffManager.Instnace.GetBuffInfo().Accelerate += m_fAccelerate;
    }
}

public class CTurnSpeed : CAction
{
    float m_fTurnSpeed;
	
	public CTurnSpeed(int id):base(id){}
	
	public override void SetValue(object value)
    {
        m_fTurnSpeed = (float)value;
    }

    public override void Excute()
    {
        BuffManager.Instnace.GetBuffInfo().TurnSpeed += m_fTurnSpeed;
    }
}

public class CPerMoveSpeed : CAction
{
    float m_fPerMoveSpeed;
	
	public CPerMoveSpeed(int id):base(id){}
	
	public override void SetValue(object value)
    {
        m_fPerMoveSpeed = (float)value;
    }

    public override void Excute()
    {
        BuffManager.Instnace.GetBuffInfo().PerMoveSpeed += m_fPerMoveSpeed;
    }
}

public class CPerMaxSpeed : CAction
{
    float m_fPerMaxSpeed;
	
	public CPerMaxSpeed(int id):base(id){}
	
	public override void SetValue(object value)
    {
        m_fPerMaxSpeed = (float)value;
    }

    public override void Excute()
    {
        BuffManager.Instnace.GetBuffInfo().PerMaxSpeed +=  m_fPerMaxSpeed;
    }
}

public class CPerAccelerate : CAction
{
    float m_fPerAccelerate;
	
	public CPerAccelerate(int id):base(id){}
	
	public override void SetValue(object value)
    {
        m_fPerAccelerate = (float)value;
    }

    public override void Excute()
    {
        BuffManager.Instnace.GetBuffInfo().PerAccelerate += m_fPerAccelerate;
    }
}

public class CPerTurnSpeed : CAction
{
    float m_fPerTurnSpeed;
	
	public CPerTurnSpeed(int id):base(id){}
	
	public override void SetValue(object value)
    {
        m_fPerTurnSpeed = (float)value;
    }

    public override void Excute()
    {
        BuffManager.Instnace.GetBuffInfo().PerTurnSpeed += m_fPerTurnSpeed;
    }
}

public class CImpact : CAction
{
    float m_fImpact;
	
	public CImpact(int id):base(id){}
	
	public override void SetValue(object value)
    {
        m_fImpact = (float)value;
    }

    public override void Excute()
    {
        BuffManager.Instnace.GetBuffInfo().Impact += m_fImpact;
    }
}

public class CPerImpact : CAction
{
    float m_fPerImpact;
	
	public CPerImpact(int id):base(id){}
	
	public override void SetValue(object value)
    {
        m_fPerImpact = (float)value;
    }

    public override void Excute()
    {
        BuffManager.Instnace.GetBuffInfo().PerImpact += m_fPerImpact;
    }
}

/// <summary>
/// These add no members, so the abstract SetValue and Excute still have to be written by a
/// subclass.
/// </summary>
public abstract class CMagnet : CAction
{
	public CMagnet(int id):base(id){}
}

public abstract class CShield : CAction
{
	public CShield(int id):base(id){}
}

public abstract class CPhatom : CAction
{
	public CPhatom(int id):base(id){}
}

public abstract class CSprint : CAction
{
	public CSprint(int id):base(id){}
}
