/*
 * Delivers a hero skill degree change from the server to the in-game controller by deserializing
 * the event body and passing the whole object to ReceiveHeroSkillDegreeChanged. The class has no
 * access modifier, so it is internal to its assembly.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

class HeroSkillDegreeChangedHandler : PhotonEventHandler
{
    public HeroSkillDegreeChangedHandler(InGameController controller)
        : base(controller)
    {
    }

    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    public override int? SubCode
    {
        get
        {
            return base.SubCode;
        }
    }

    public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
    {
        InGameController playController = controller as InGameController;
        if (playController != null)
        {
            // The body parameter must hold a byte[]; any other type makes the cast throw
            // InvalidCastException before the controller is reached.
            SEBHeroSkillDegreeChangedEventBody eventBody = Body.DeserializeRaw<SEBHeroSkillDegreeChangedEventBody>((byte[])eventData.Parameters[FieldCode.Body]);
            playController.ReceiveHeroSkillDegreeChanged(eventBody);
        }
    }
}
