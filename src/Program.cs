using System;

namespace Lab2;

public class Program
{
    static void Main(string[] args)
    {

        string message = "пример";
        if (string.IsNullOrEmpty(message))
        {
            Console.WriteLine("Строка не может быть пустой.");
            return;
        }

        Console.WriteLine("Исходная строка: " + message);
        message += message.Length.ToString();

        message = MultiplyString(message);

        // On .NET the 1251 code page is only available after this provider is registered.
        System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        var bytes = System.Text.Encoding.GetEncoding("windows-1251").GetBytes(message);

        Byte[] hash = Hash(bytes);

        int intHash = 0;
        // This reads 24 bytes, so the hash must be at least 24 long. After MultiplyString it is
        // always 128.
        for (int i = 0; i < 24; i++)
        {
            intHash += hash[i];
        }

        Console.WriteLine($"Хеш: {intHash}");
        Console.ReadKey();
    }

    private static string MultiplyString(string s)
    {
        // Doubling until the length reaches 128, then cutting, turns "пример6" (7 chars) into 7,
        // 14, 28, 56, 112, 224 characters, then keeps the first 128. An empty string would loop
        // forever.
        while (s.Length < TARGET_LENGTH)
        {
            s += s;
        }
        return s.Substring(0, TARGET_LENGTH);
    }

    private const byte T_PLUS = 165; //конс первого t
    private const byte G_PLUS = 23; //второй
    private const byte T_SHIFT = 3; //сдвиг при хешировании
    private const byte G_SHIFT = 3; //сдвиг при вычислении g 
    private const int TARGET_LENGTH = 128;


    public static Byte[] Hash(Byte[] msgBytes)
    {
        if (msgBytes == null)
        {
            throw new ArgumentNullException("msgBytes");
        }
        int HashLen = msgBytes.Length;

        Byte[] hash = new Byte[HashLen];
        // Each cell holds two bytes: index 0 is t and index 1 is t plus t+. Memory grows with the
        // square of the input length, so 128 bytes take 16384 cells.
        Byte[,,] t_t_plus = new Byte[HashLen, msgBytes.Length, 2];
        Byte[] G = new Byte[HashLen];

        //вычисление одномерного массива g
        for (int i = 0; i < hash.Length; i++)
        {
            G_fun(i, G);
        }

        //вычисление двумерного массива t_t_plus, с записью в hash
        for (int i = 0; i < t_t_plus.GetLength(0); i++)
        {
            for (int j = 0; j < t_t_plus.GetLength(1); j++)
            {
                T_fun(i, j, msgBytes, t_t_plus, G);
            }
            // The last column of row i, slot 1, becomes hash byte i, so the hash is as long as the
            // input.
            hash[i] = t_t_plus[i, t_t_plus.GetLength(1) - 1, 1];
        }

        return hash;
    }

    //вычисление одномерного массива g
    private static void G_fun(int index, Byte[] GArray)
    {
        // The cast keeps the byte sum wrapping modulo 256, and each g depends on the one before
        // it, so G has to be filled from index 0 up.
        if (index == 0) GArray[index] = CircularShiftLeft(G_PLUS + 1, G_SHIFT);
        else GArray[index] = CircularShiftLeft((Byte)(G_PLUS + GArray[index - 1]), G_SHIFT);
    }

    //вычисление двумерного массива t_t_plus, с записью в hash
    //на выходе записываем в t_t_plus[HashLength, msgBytes.Length, 0] t_i,j
    //и в t_t_plus[HashLength, msgBytes.Length, 1] t_i,j+
    private static void T_fun(int row, int col, Byte[] msgBytes, Byte[,,] TArray, Byte[] GArray)
    {
        //CircularShiftLeft - смещение каждого элемента массива величиной Т_Shift
        Byte tempT, tempTPlus;

        if (row == 0)
        {
            if (col == 0)
            {
                tempT = (Byte)(GArray[row] ^ CircularShiftLeft(msgBytes[0], T_SHIFT));
                tempTPlus = T_PLUS - 1;
            }
            else
            {
                tempT = (Byte)(TArray[row, col - 1, 1] ^ CircularShiftLeft(msgBytes[col], T_SHIFT));
                tempTPlus = (Byte)(T_PLUS ^ msgBytes[col - 1]);
            }
        }
        else
        {
            if (col == 0)
            {
                // Row r reads only row r-1 and the earlier columns of row r, so rows must be
                // filled in order and columns left to right.
                tempT = (Byte)(GArray[row] ^ CircularShiftLeft(TArray[row - 1, col, 0], T_SHIFT));
                tempTPlus = (Byte)(T_PLUS ^ GArray[row - 1]);
            }
            else
            {
                tempT = (Byte)(TArray[row, col - 1, 1] ^ CircularShiftLeft(TArray[row - 1, col, 0], T_SHIFT));
                tempTPlus = (Byte)(T_PLUS ^ TArray[row - 1, col - 1, 0]);
            }
        }

        TArray[row, col, 0] = tempT;
        TArray[row, col, 1] = (Byte)(tempT + tempTPlus);
    }

    //смещение
    private static byte CircularShiftLeft(byte value, byte count)
    {
        // This is only a true rotation for count 1..7. With count 0, value >> 8 gives 0 and the
        // result is value unchanged. For example, 0x81 rotated by 3 gives 0x0C.
        return (byte)((value << count) | (value >> (8 - count)));
    }
}
