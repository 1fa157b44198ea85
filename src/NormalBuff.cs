/// <summary>
/// Full buff. On start it runs the base registration and event, plays the effect model and sound,
/// and creates one BuffEffect per nonzero id in the table's Special list, with id 10 also becoming
/// BuffManager's RaceShield. It then starts the timer for BuffTime. On end, the base cleanup runs,
/// then OnEnd is called on each effect that was created.
/// </summary>
public class NormalBuff : BuffBase
{
	private BuffEffect[]  m_mapBuffEffect;
	
	public NormalBuff(int pBuffId, float pBuffTime)
	{
		Init(pBuffId, pBuffTime);
	}
	
	public override void OnBuffStart ()
	{
		base.OnBuffStart();
		PlayFx();
		PlayAudio();
		PlayEffects();
		BuffTimer.StartCount(this, this.BuffTime);		
	}
	
	public override void OnBuffEnd ()
	{
		base.OnBuffEnd();
		StopEffects();
		DestroyFx();
	}
	
	private void PlayEffects()
	{
		int[] buffEffectId = CsvTable<Buff>.GetRow(this.Id).Special;
		
		m_mapBuffEffect = new BuffEffect[buffEffectId.Length];
		for(int i=0; i<m_mapBuffEffect.Length; ++i)
		{
			if(buffEffectId[i] == 0)
			{
				continue;	
			}
			
			m_mapBuffEffect[i] = BuffEffectFactory.CreateEffect(buffEffectId[i]);
			if(buffEffectId[i] == 10)
			{
				BuffManager.Instnace.RaceShield = this;
			}
			m_mapBuffEffect[i].OnStart();
		}
	}
	
	private void StopEffects()
	{
		for(int i = 0; i < m_mapBuffEffect.Length; ++i)
		{
			if(m_mapBuffEffect[i] != null)
			{
				m_mapBuffEffect[i].OnEnd();
			}
		}
	}
}
