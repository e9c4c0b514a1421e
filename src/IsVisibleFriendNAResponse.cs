/*
 * Reads the reply to a visible-friend query by copying the boolean "isVisibleFriend" from the
 * response content into a read-only property, after the inherited body handling has run.
 */
using LitJson;

public class IsVisibleFriendNAResponse : NativeApiResponse {

    bool m_bIsVisibleFriend;

    public IsVisibleFriendNAResponse() {
    }

    //===========================================================

    public bool isVisibleFriend { get { return m_bIsVisibleFriend; } }

    //===========================================================

    protected override void HandleBody() {
        base.HandleBody();
        m_bIsVisibleFriend = LitJsonUtil.GetBooleanProperty(m_joContent, "isVisibleFriend");
    }
}
