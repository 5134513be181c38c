/*
 * Unwraps a server game packet, parses its JSON private data as SC_SUBS_COMP_CARDS_RES, records
 * its logic sequence, then broadcasts it as a game event.
 */
using UnityEngine;

public partial class LobbyManager : LMMonoSingleton<LobbyManager>{
	private void OnSubsCompCardsRes(ShadowInfo packet) {
		// A null packet is ignored, and no event is sent.
		if (packet != null) {
			ClientProto.SC_CMD_GAME_MESSAGE gameMessage = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			SAKONGProto.SC_SUBS_COMP_CARDS_RES msg = UnityEngine.JsonUtility.FromJson<SAKONGProto.SC_SUBS_COMP_CARDS_RES>(gameMessage.body.privatedata);
			GameEventData ev;
			ev = new GameEventData();
			ev.eventType = 6;
			ev.data = msg;
			// This runs before Notify, so the sequence is recorded before any listener handles the
			// event.
			UpdateLogicSeq(msg.logicSeq);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().Notify(9, (object)ev);
		}
	}
}
