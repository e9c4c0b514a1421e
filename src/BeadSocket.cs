/*
 * Bead socket data: BeadSocket pairs a socket id with a HeroBead, and BeadSocketExtendRecipe pairs
 * a socket id with an UnOwnDia amount; both are immutable after construction.
 */
using UnityEngine;

public class BeadSocket {
    public BeadSocket(int nSocketId, HeroBead heroBead) {
        this.SocketId = nSocketId;
        this.HeroBead = heroBead;
    }

    public int SocketId { get; private set; }

    public HeroBead HeroBead { get; private set; }
}

public class BeadSocketExtendRecipe {
    public BeadSocketExtendRecipe(int nSocketId, int nUnOwnDia) {
        this.SocketId = nSocketId;
        this.UnOwnDia = nUnOwnDia;
    }

    public int SocketId { get; private set; }

    public int UnOwnDia { get; private set; }
}
