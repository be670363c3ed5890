using UnityEngine;
/// <summary>
/// Kiem tra an quan truoc.   -1 1-1 -1+1
/// kiem tra con nao o phia truoc x-1 y+1, x+1 y+1   c nao khac null => isWite != c.isWhite rồi += 
///
///  ktra quan có đang đi hay không. 
/// </summary>

public class Pawn : Chessman {
  /// <summary>
  /// White moves toward row 7 and black toward row 0. Diagonal squares are allowed only to capture,
  /// and forward squares only when empty.
  /// </summary>
  public override bool[,] PossibleMove() {
        bool[,] p = new bool[8, 8];

        Chessman c, c2; // để kiểm tra src & dst!

        if (isWhite) {
            // Kiểm tra ăn quân, trên trái và phải -1+1, 1+1
            if (currentX != 0 && currentY != 7) {
                c = Singleton<BoardChessManager>.Instance.chessmans[currentX - 1, currentY + 1];
                if (c != null && !c.isWhite)//quan nay la quan khac true
                    p[currentX - 1, currentY + 1] = true;
            }

            if (currentX != 7 && currentY != 7) {
                c = Singleton<BoardChessManager>.Instance.chessmans[currentX + 1, currentY + 1];
                if (c != null && !c.isWhite)//quan nay la quan khac true
                    p[currentX + 1, currentY + 1] = true;
            }

            // A piece straight ahead blocks the pawn; it cannot capture forward.
            if (currentY != 7) {
                c = Singleton<BoardChessManager>.Instance.chessmans[currentX, currentY + 1];
                if (c == null)
                    p[currentX, currentY + 1] = true;
            }

            // Nếu chưa di chuyển, có thể đi hai ô động
            if (currentY == 1) {
                c = Singleton<BoardChessManager>.Instance.chessmans[currentX, currentY + 1];//kiểm tra hành động di chuyển dóc tren
                c2 = Singleton<BoardChessManager>.Instance.chessmans[currentX, currentY + 2];// //kiểm tra hành động di chuyển 2 bước dóc tren
                if (c == null && c2 == null) {//khong an ai.
                    p[currentX, currentY + 1] = true;
                    p[currentX, currentY + 2] = true;
                }
            }
        } else {
            if (currentX != 0 && currentY != 0) {
                c = Singleton<BoardChessManager>.Instance.chessmans[currentX - 1, currentY - 1];
                if (c != null && c.isWhite)
                    p[currentX - 1, currentY - 1] = true;
            }

            if (currentX != 7 && currentY != 0) {
                c = Singleton<BoardChessManager>.Instance.chessmans[currentX + 1, currentY - 1];
                if (c != null && c.isWhite)
                    p[currentX + 1, currentY - 1] = true;
            }


            if (currentY != 0) {
                c = Singleton<BoardChessManager>.Instance.chessmans[currentX, currentY - 1];
                if (c == null)
                    p[currentX, currentY - 1] = true;
            }

            // Mirror of the white double step, starting from row 6.
            if (currentY == 6) {
                c = Singleton<BoardChessManager>.Instance.chessmans[currentX, currentY - 1];
                c2 = Singleton<BoardChessManager>.Instance.chessmans[currentX, currentY - 2];
                if (c == null && c2 == null) {
                    p[currentX, currentY - 1] = true;
                    p[currentX, currentY - 2] = true;
                }
            }

        }

        return p;
    }
}
