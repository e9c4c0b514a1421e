// The gacha's pick request is the pick command body, whose pick methods it names.
global using PickProductRequestBody = ClientCommon.CommandBody.PickProductCommandBody;
